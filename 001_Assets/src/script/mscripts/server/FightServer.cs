/*
 * Computes damage as pet damage scaled by 10% per unit of n above 3, plus half of MM.gameinfo.dmg,
 * truncated. For n 5, pet 100 and gameinfo 20: 1.2·100 + 10 = 130.
 */
using UnityEngine;

public class FightServer
{
    public FightServer()
    {

    }

    public static int final_dmg(int n, int pet_dmg)
    {
        int dmg = (int)((1 + (n - 3) * 0.1f) * pet_dmg + MM.gameinfo.dmg * 0.5);
        Debug.Log(n+"++++++++++final_dmg++++++++++++++++++"+dmg);
        return dmg;
    }

    public static int final_mdmg(int n, int pet_mdmg)
    {
        int dmg = (int)((1 + (n - 3) * 0.1f) * pet_mdmg + MM.gameinfo.dmg * 0.5);
        Debug.Log(n + "++++++++++final_mdmg++++++++++++++++++" + dmg);
        return dmg;
    }
}

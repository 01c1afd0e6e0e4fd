/*
 * Prints any string passed to funi2u after a dashed marker.
 */
using UnityEngine;

//供ios调用，js调用
public class i2u : MonoBehaviour
{
    public i2u()
    {
        
    }
    //ios回掉接口
    void funi2u(string str)
    {
        print("--------------funi2u:" + str);
    }
}

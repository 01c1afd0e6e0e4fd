/*
 * Flies one coin sprite upward and lets it fall. Start picks a random sideways and upward speed, a
 * fixed per-frame slowdown and a scale. Each frame Update moves the coin, slows it, spins it, and
 * destroys it once y drops below -100.
 */
using UnityEngine;

public class FLyMoney : MonoBehaviour
{
    private int i;
    Vector3 spd;
    Vector3 spd_jian;
    /// <summary>
    /// The integer overload of Random.Range excludes its max, so each coin spins a fixed 5 to 14
    /// degrees per frame.
    /// </summary>
    Vector3 ro = new Vector3(0f, 0f, Random.Range(5, 15));

    // Use this for initialization
    void Start()
    {
        spd = new Vector3(Random.Range(-3f, 3f), Random.Range(13f, 18f) * 2f, 0);
        spd_jian = new Vector3(0, Random.Range(0.4f, 0.8f) * 2f, 0);

        float s = Random.Range(0.5f, 0.8f);
        transform.localScale = new Vector3(s, s, 1);
    }

    // Update is called once per frame
    void Update()
    {
        i++;
        transform.localPosition += spd;
        spd -= spd_jian;
        transform.localEulerAngles += ro;
        if (transform.localPosition.y < -100)
        {
            Destroy(gameObject);
        }
    }
}

/*
 * Component whose init method is empty; it keeps no state.
 */
using UnityEngine;
using Message;

public class OneTime : MonoBehaviour
{
    public void init()
    {

    }
}

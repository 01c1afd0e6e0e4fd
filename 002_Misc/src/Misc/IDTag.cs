/*
 * Component added to each pooled instance that holds the ID of the pool that created it.
 */
using Boo.Lang;
using UnityEngine;
using System;

[Serializable]
public class IDTag : MonoBehaviour
{
    public int ID;
}

/*
 * Holds a type string. TeaCup groups bubbles by GameObject name, not by this field.
 */
using UnityEngine;

public class bubble : MonoBehaviour
{
    public string type;
}

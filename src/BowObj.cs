/*
 * Defines a Unity component with no fields or behavior of its own.
 */
using UnityEngine;

public class BowObj : MonoBehaviour
{
    public BowObj()
    {
    }
}

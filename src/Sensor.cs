/*
 * Reports whether a collider tagged "Luz" is inside this trigger. The flag is set on enter and on
 * every stay step, and cleared when any such collider exits.
 */
using UnityEngine;

public class Sensor : MonoBehaviour
{

    public bool contacto;

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Luz")
        {

            contacto = true;
        }
    }

    void OnTriggerStay(Collider obj)
    {
        if (obj.tag == "Luz")
        {

            contacto = true;
        }
    }

    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "Luz")
        {

            contacto = false;
        }
    }
}

/*
 * Switches a super gnome between its own renderer and a separate carry renderer: setCarry shows
 * only the carry, setNoCarry only its own. The layer methods set the carry sprite's sorting order
 * to -7 or back to 0.
 */
using UnityEngine;

public class Super_Gnome : MonoBehaviour {

    public Renderer carry;

    public Super_Gnome()
    {

    }

    public void setCarry()
    {
        GetComponent<Renderer>().enabled = false;
        carry.enabled = true;
    }

    public void setNoCarry()
    {
        GetComponent<Renderer>().enabled = true;
        carry.enabled = false;
    }

    public void setLayer()
    {
        carry.GetComponent<SpriteRenderer>().sortingOrder = -7;
    }

    public void resetLayer()
    {
        carry.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }
}

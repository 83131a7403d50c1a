using UnityEngine;

// Map input switch on the main camera; dialogs turn it off while open.
public class InputController : MonoBehaviour
{
    public bool isInput = true;
}

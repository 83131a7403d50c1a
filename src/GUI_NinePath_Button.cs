/*
 * A panel that raises onClick when the mouse is pressed and released over its collider.
 */
using System;

public class GUI_NinePath_Button : GUI_NinePath_Panel
{
    public event Action onClick;

    void OnMouseUpAsButton()
    {
        if (onClick != null) onClick();
    }
}

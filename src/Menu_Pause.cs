using System;

// The options menu; cached, so it hides on close.
public class Menu_Pause : BaseGuiControl
{
    public event Action onOpen;
    public event Action onClose;

    public void Open()
    {
        gameObject.SetActive(true);
        onOpen?.Invoke();
    }

    public override void close()
    {
        gameObject.SetActive(false);
        onClose?.Invoke();
    }
}

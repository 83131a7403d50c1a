/*
 * OpenNewDialog instantiates the Dialog_Message prefab, fills its Title and Text with localized
 * strings, and shows only the buttons of the chosen mode. Yes raises onYes and then closes; every
 * close raises onClose before the base close.
 */
using System;
using UnityEngine;

// A message box with a close button or yes/cancel buttons; destroyed on close.
public class Dialog_Message : BaseGuiControl
{
    public enum ButtonMode { Close, YesCancel }

    public event Action onYes;
    public event Action onClose;

    public static Dialog_Message OpenNewDialog(string title, string text, ButtonMode mode)
    {
        GameObject obj = Instantiate(Resources.Load("GUI/Dialogs/Dialog_Message")) as GameObject;
        Dialog_Message dialog = obj.GetComponent<Dialog_Message>();
        dialog.bindControl<SpriteText>("Title").Text = TheGame.localization.getLocalizedString(title);
        dialog.bindControl<SpriteText>("Text").Text = TheGame.localization.getLocalizedString(text);
        // Close mode shows only CloseButton; YesCancel shows YesButton and CancelButton.
        dialog.bindGameObject("CloseButton").SetActive(mode == ButtonMode.Close);
        dialog.bindGameObject("YesButton").SetActive(mode == ButtonMode.YesCancel);
        dialog.bindGameObject("CancelButton").SetActive(mode == ButtonMode.YesCancel);
        obj.SetActive(true);
        return dialog;
    }

    public void onYesClick()
    {
        // onClose still follows, because close runs next.
        onYes?.Invoke();
        close();
    }

    public override void close()
    {
        onClose?.Invoke();
        base.close();
    }
}

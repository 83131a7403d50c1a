/*
 * Fills a briefing window's title and text from the mission's localization keys, shows it and
 * raises onOpen; close hides it and raises onClose.
 */
using System;

// A level's briefing; cached, so it hides on close.
public class Window_Mission : BaseGuiControl
{
    public event Action onOpen;
    public event Action onClose;

    public void Open(string mission)
    {
        // Example: mission "M1" reads [M1/Name] and [M1/Briefing]; a missing key shows with its
        // brackets.
        bindControl<SpriteText>("Title").Text = TheGame.localization.getLocalizedString("[" + mission + "/Name]");
        bindControl<SpriteText>("Text").Text = TheGame.localization.getLocalizedString("[" + mission + "/Briefing]");
        gameObject.SetActive(true);
        onOpen?.Invoke();
    }

    public override void close()
    {
        gameObject.SetActive(false);
        onClose?.Invoke();
    }
}

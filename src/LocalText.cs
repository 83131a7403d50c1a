/*
 * Sets its SpriteText to the localized template with each {0} replaced by the argument.
 */
using UnityEngine;

public class LocalText : MonoBehaviour
{
    public string template;

    public void Translate(string arg)
    {
        GetComponent<SpriteText>().Text = TheGame.localization.getLocalizedString(template).Replace("{0}", arg);
    }
}

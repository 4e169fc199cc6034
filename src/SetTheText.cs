/*
 * On each enable, copies another GUIText's text and font size, or, when there is none, shows the
 * stored level-fail reason, setting a default when it is unset.
 */
using UnityEngine;

public class SetTheText : MonoBehaviour 
{
    public GUIText _target;
    void OnEnable()
    {
        if (_target != null)
        {
            guiText.text = _target.text;
            guiText.fontSize = _target.fontSize;
        }
        else
        {
            if (StaticVariables.levelFailDetails == null)
            {
                StaticVariables.levelFailDetails = "You miss the shot";
            }
            guiText.text = StaticVariables.levelFailDetails;
        }
    }
}

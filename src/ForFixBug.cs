/*
 * Runs once per PlayerPrefs store: it clears and resets cInput bindings, sets the FixInput flag to
 * 1 and sets see-through to 0.
 */
using UnityEngine;

public class ForFixBug : MonoBehaviour
{
	void Start () {
        bool isFix = PlayerPrefs.GetInt(Tags.PF_FixInput, 0) == 1 ? true : false;
        if (!isFix)
        {
            cInput.Clear();
            cInput.ResetInputs();
            PlayerPrefs.SetInt(Tags.PF_FixInput, 1);

            PlayerPrefs.SetInt(Tags.PF_BoolSeeThrough, 0);
        }
	}

}

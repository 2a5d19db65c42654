/*
 * Shows a page dot as either small (child 0) or big (child 1); each set activates exactly one of
 * the two.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class PPageDotPrefabMgr : MonoBehaviour
{
    public bool IsBigDot
    {
        get
        {
            return BigDotField == true;
        }
        set
        {
            BigDotField = value;
            // The dot needs at least two children, or GetChild throws here.
            GameObject smallDot = transform.GetChild(0).gameObject;
            GameObject bigDot = transform.GetChild(1).gameObject;
            if (BigDotField == true)
            {
                smallDot.SetActive(false);
                bigDot.SetActive(true);
            }
            else
            {
                smallDot.SetActive(true);
                bigDot.SetActive(false);
            }
        }
    }
}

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
            GameObject image1 = transform.GetChild(0).gameObject;
            GameObject image2 = transform.GetChild(1).gameObject;
            if (BigDotField == true)
            {
                image1.SetActive(false);
                image2.SetActive(true);
            }
            else
            {
                image1.SetActive(true);
                image2.SetActive(false);
            }
        }
    }
}

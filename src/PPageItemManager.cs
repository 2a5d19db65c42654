/*
 * Wraps a page's item data and destroys the page, optionally first destroying its item slots and
 * clearing each one.
 */
using UnityEngine;

public partial class PPageItemManager : MonoBehaviour
{
    public PageItemsObj PageItems
    {
        get
        {
            return PageItemsField;
        }
        set
        {
            PageItemsField = value;
        }
    }

    public void DestroySelf(bool AutoDestroyChildren = true)
    {
        if (AutoDestroyChildren == true)
        {
            // Loop through each item and destroy it
            // Loop 10 times
            for (int i = 0; i < 10; i++)
            {
                // The loop is fixed at ten slots, so pageItems must hold at least ten entries.
                if (GetIndex(i) != null)
                {
                    Destroy(GetIndex(i));
                }
                PageItems.pageItems[i] = null;
            }
        }
        Destroy(gameObject);
    }


}

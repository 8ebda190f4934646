/*
 * Holds a gift's title, credit amount, request code and icon, filled from a Hashtable.
 */
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Gift
    {
        public string title = "";
        public int credits = 0;
        public int request_code = 0;
        public Sprite icon;

        public PR_Gift()
        {
        }

        public PR_Gift(Hashtable data)
        {
            SetData(data);
        }

        public void SetData(Hashtable data)
        {
            title = PR_Utility.ParseString(data, "title");
            credits = PR_Utility.ParseInt(data, "credits");
            request_code = PR_Utility.ParseInt(data, "request_code");
            string icon_str = PR_Utility.ParseString(data, "icon");

            try
            {
                // The icon text is matched case-insensitively to a PR_GiftType name, and that
                // enum's integer value indexes IconManager.instance.Gifts; a null or unknown name,
                // or an index past the array, throws and is swallowed below, which leaves icon
                // unchanged.
                PR_GiftType gift_type = (PR_GiftType)System.Enum.Parse(typeof(PR_GiftType), icon_str, true);

                icon = IconManager.instance.Gifts[(int)gift_type];
            }
            catch (System.Exception)
            {
            }
        }
    }
}

/*
 * Represents a shop item built from a server JObject, or from a Hashtable converted to one, and
 * written back as compact JSON. SetData lets the base class read its own fields first and then
 * reads each shop field through PR_Utility, so a missing field becomes "", 0 or false. toJSON
 * writes the inherited _id, title and description together with the shop fields.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    /// <summary>
    /// An item of the shop (configuration iap_items).
    /// </summary>
    public class PR_IAP : PR_Resource
    {
        //coin, gem, vip or subscription
        public string iap_type = "";
        public string sku = "";
        public string playstore_id = "";
        public string belverex_product_code = "";
        public float localised_price = 0;
        //Amount bought: coins, gems or subscription days
        public int credits = 0;
        public int gems = 0;
        public int money_points = 0;
        public int tickets = 0;
        public bool published = false;

        public PR_IAP()
        {
        }

        public PR_IAP(JObject data)
        {
            SetData(data);
        }

        public PR_IAP(Hashtable data)
        {
            // JObject.FromObject turns the Hashtable's entries into JSON properties, so both
            // constructors share one parsing path.
            SetData(JObject.FromObject(data));
        }

        public override void SetData(JObject data)
        {
            // The base class reads its fields before the shop fields are read.
            base.SetData(data);

            iap_type = PR_Utility.ParseString(data, "iap_type", false);
            sku = PR_Utility.ParseString(data, "sku", false);
            playstore_id = PR_Utility.ParseString(data, "playstore_id", false);
            belverex_product_code = PR_Utility.ParseString(data, "belverex_product_code", false);
            // The price is read as a double and narrowed; a text price such as "1.99" is parsed
            // with the invariant culture.
            localised_price = PR_Utility.ParseFloat(data, "localised_price");
            // ParseInt truncates, so 2.9 credits become 2.
            credits = PR_Utility.ParseInt(data, "credits");
            gems = PR_Utility.ParseInt(data, "gems");
            money_points = PR_Utility.ParseInt(data, "money_points");
            tickets = PR_Utility.ParseInt(data, "tickets");
            // True for a JSON true, the text "1" or "true", or any non-zero number.
            published = PR_Utility.ParseBool(data, "published");
        }

        public string toJSON()
        {
            JObject obj = new JObject();
            obj["_id"] = _id;
            obj["title"] = title;
            obj["description"] = description;
            obj["iap_type"] = iap_type;
            obj["sku"] = sku;
            obj["playstore_id"] = playstore_id;
            obj["belverex_product_code"] = belverex_product_code;
            obj["localised_price"] = localised_price;
            obj["credits"] = credits;
            obj["gems"] = gems;
            obj["money_points"] = money_points;
            obj["tickets"] = tickets;
            obj["published"] = published;
            return obj.ToString(Formatting.None);
        }
    }
}

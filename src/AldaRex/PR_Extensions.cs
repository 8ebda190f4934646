/*
 * Newtonsoft JSON helpers: they write a Hashtable or JArray as compact text, parse text into a
 * JObject, turn a JArray into strings, and shuffle a JArray in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public static class PR_Extensions
    {
        //Called as PR_Extensions.toJson(table): not an extension, so that table.toJson() stays MiniJsonExtensions'
        public static string toJson(Hashtable data)
        {
            return JsonConvert.SerializeObject(data);
        }

        public static string toJson(this JArray data)
        {
            return data.ToString(Formatting.None);
        }

        public static JObject toJObject(string json)
        {
            return JObject.Parse(json);
        }

        public static List<string> toList(JArray data)
        {
            List<string> list = new List<string>();
            // Each element is cast to string, so a JSON null gives null and a nested object or
            // array throws.
            foreach (JToken token in data)
                list.Add((string)token);
            return list;
        }

        public static void Shuffle(this JArray data)
        {
            // Fisher–Yates: walking down from the end, each slot i swaps with a random index from
            // 0 to i; Range's upper bound is exclusive, hence i + 1. With 3 items, i = 2 picks
            // from 0..2 and then i = 1 picks from 0..1.
            for (int i = data.Count - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                JToken temp = data[i];
                data[i] = data[j];
                data[j] = temp;
            }
        }
    }
}

/*
 * Queries formulas from the education endpoints, either as a searched and paged list or as one
 * formula's details. The static methods construct a temporary PR_Formula and forward to the
 * Internal methods, which add the app details and query keys and then call the inherited Get.
 * Parsing is inherited from PR_Definition, since this class has no SetData override.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace AldaRex
{
    public class PR_Formula : PR_Definition
    {
        public PR_Formula()
        {
        }

        public PR_Formula(JObject data)
        {
            // Resolves to the SetData inherited through PR_Definition.
            SetData(data);
        }

        /// <summary>
        /// Default paging is page 0 with ten items ordered by updated_at with order -1; subject_id
        /// and subject_slug are both sent even when one of them is null.
        /// </summary>
        public static void GetFormulas(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Formula formula = new PR_Formula();
            formula.GetFormulasInternal(search_string, subject_id, subject_slug, order_by, order, page_index, count_per_page, callbackFunction);
        }

        public static void GetFormulaDetails(string formula_id, System.Func<WWW, int> callbackFunction = null)
        {
            PR_Formula formula = new PR_Formula();
            formula.GetFormulaDetailsInternal(formula_id, callbackFunction);
        }

        #region private methods
        public void GetFormulasInternal(string search_string, string subject_id, string subject_slug, string order_by = "updated_at", int order = -1, int page_index = 0, int count_per_page = 10, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            hashtable.Add("search_string", search_string);
            hashtable.Add("subject_id", subject_id);
            hashtable.Add("subject_slug", subject_slug);
            hashtable.Add("order_by", order_by);
            hashtable.Add("order", order);
            hashtable.Add("page_index", page_index);
            hashtable.Add("count_per_page", count_per_page);

            // A null callback is swapped for the inherited callBackDefault before the request is
            // made.
            if (callbackFunction == null)
            {
                Get("/education/formulas", hashtable, callBackDefault);
                return;
            }
            Get("/education/formulas", hashtable, callbackFunction);
        }

        public void GetFormulaDetailsInternal(string formula_id, Func<WWW, int> callbackFunction = null)
        {
            Hashtable hashtable = new Hashtable();
            AddAppDetails(ref hashtable);

            // The details request carries only the formula id on top of the app details.
            hashtable.Add("formula_id", formula_id);

            if (callbackFunction == null)
            {
                Get("/education/formula/details", hashtable, callBackDefault);
                return;
            }
            Get("/education/formula/details", hashtable, callbackFunction);
        }
        #endregion
    }
}

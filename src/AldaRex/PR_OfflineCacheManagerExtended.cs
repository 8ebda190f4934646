/*
 * Subclass of the offline cache manager whose player-score callback treats only a null error as
 * success, where the base class also accepts an empty error string.
 */
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AldaRex
{
    public class PR_OfflineCacheManagerExtended : PR_OfflineCacheManager
    {
        protected override int callbackPlayerScores(WWW www)
        {
            if (www.error == null)
            {
                int resultCode = -1;

                PR_Resource.LoadDataArray(www.text, out resultCode);
            }

            return 0;
        }
    }
}

// Stands in for the DingaStore plugin's DingaStoreObject: a script that hears the plugin's initialisation events.
using UnityEngine;

namespace DingaStore
{
	public class DingaStoreObject : MonoBehaviour
	{
		protected virtual void OnInitialisationEvent(DingaStoreEventType type, string message) { }

		internal void RaiseInitialisationEvent(DingaStoreEventType type, string message) { OnInitialisationEvent(type, message); }
	}
}

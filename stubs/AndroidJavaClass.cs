// Stand-in for the Java billing adapter com.fenvivo.purchase.PurchaseApiAdapter, reached through Unity's
// AndroidJavaClass. The platform comes from the setting PURCHASE_PLATFORM (migu when unset). It never grants a
// purchase: "pay" answers unpaid, sending OnPurchaseFailed(purchaseID) to the PurchaseController object on the next
// frame, as the Java side sends its messages. "showPack" sends ShowPack("<purchaseID>,0,0") to the PackController
// object; "exit" and "moreGame" are logged. An unknown class or member throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		private const string adapter = "com.fenvivo.purchase.PurchaseApiAdapter";

		public AndroidJavaClass(string className)
		{
			if (className != adapter) throw new ArgumentException("No Java class " + className);
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName != "platform") throw new ArgumentException("No static field " + fieldName);
			return (T)(object)(System.Environment.GetEnvironmentVariable("PURCHASE_PLATFORM") ?? "migu");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("PurchaseApiAdapter." + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName) {
				case "pay":
					Host.NextFrame(() => Host.SendMessage("PurchaseController", "OnPurchaseFailed", (string)args[0]));
					break;
				case "showPack":
					Host.NextFrame(() => Host.SendMessage("PackController", "ShowPack", args[0] + ",0,0"));
					break;
				case "exit":
				case "moreGame":
					break;
				default:
					throw new ArgumentException("No static method " + methodName);
			}
		}

		public void Dispose() { }
	}
}

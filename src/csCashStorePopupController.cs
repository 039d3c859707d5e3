using UnityEngine;

/// <summary>
/// The store popup. Its one offer for the lamp type is the lamp "TYPE_1"; a purchase goes to the app
/// store's billing, and only a paid purchase gives the lamp.
/// </summary>
public class csCashStorePopupController : MonoBehaviour
{
	public enum CashPopupType
	{
		CashPopupType_Lamp
	}

	public bool mOpen;
	private csEventReceiver mListener;

	public void Show(CashPopupType _type, csEventReceiver _listener)
	{
		mOpen = true;
		mListener = _listener;
		gameObject.GetComponent<UILabel>().text = _type + ": 0) TYPE_1";
	}

	public bool Buy(int _index)
	{
		if (_index != 0)
			return false;
		Billing.Purchase("TYPE_1", Purchased);
		return true;
	}

	private void Purchased(bool _paid)
	{
		if (_paid)
			csPlayerSecure.GetInstance().SetString("CURRENT_LAMP_TYPE", "TYPE_1");
		gameObject.GetComponent<UILabel>().text = _paid ? "TYPE_1 bought" : "TYPE_1 not bought: payment declined";
	}

	public void Close()
	{
		mOpen = false;
		if (mListener != null)
			mListener.Listener(string.Empty);
	}
}

using UnityEngine;

/// <summary>
/// The play camera. It follows mTarget; ChangeTarget pans to a new target at a speed in world units per
/// second and ChangeCameraSize zooms at a speed in size units per second, each calling back when done.
/// </summary>
public class csCameraTracking : MonoBehaviour
{
	public GameObject mTarget;

	private bool mPanning;
	private float mPanSpeed;
	private csEventReceiver mPanListener;
	private string mPanTag;
	private bool mZooming;
	private float mZoomTo;
	private float mZoomSpeed;
	private csEventReceiver mZoomListener;
	private string mZoomTag;

	public void ChangeTarget(GameObject _target, float _speed, csEventReceiver _listener = null, string _tag = null)
	{
		mTarget = _target;
		mPanSpeed = _speed;
		mPanListener = _listener;
		mPanTag = _tag;
		mPanning = true;
		Engine.Show("camera turns to " + _target.name);
	}

	public void ChangeCameraSize(float _size, float _speed, csEventReceiver _listener, string _tag)
	{
		mZoomTo = _size;
		mZoomSpeed = _speed;
		mZoomListener = _listener;
		mZoomTag = _tag;
		mZooming = true;
	}

	void Update()
	{
		if (mTarget != null)
		{
			// Without a pan it keeps on its target.
			if (csTileController.StepToward(transform, mTarget.transform.position, mPanning ? mPanSpeed * Time.deltaTime : float.MaxValue) && mPanning)
			{
				mPanning = false;
				if (mPanListener != null)
					mPanListener.Listener(mPanTag);
			}
		}
		if (mZooming)
		{
			Camera camera = gameObject.GetComponentInChildren<Camera>();
			float left = mZoomTo - camera.orthographicSize;
			float step = mZoomSpeed * Time.deltaTime;
			if (System.Math.Abs(left) > step)
			{
				camera.orthographicSize += System.Math.Sign(left) * step;
				return;
			}
			camera.orthographicSize = mZoomTo;
			mZooming = false;
			Engine.Show("camera size " + mZoomTo);
			if (mZoomListener != null)
				mZoomListener.Listener(mZoomTag);
		}
	}
}

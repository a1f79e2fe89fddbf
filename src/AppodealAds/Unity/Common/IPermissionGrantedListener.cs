namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// Interface to work with the Android permissions
	/// </summary>
	public interface IPermissionGrantedListener
    {
		/// <summary>
		/// Receives the result code of each Android permission request.
		/// </summary>
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
    }
}

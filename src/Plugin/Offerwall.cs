using System;

using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// Wraps the Java offerwall and forwards each listener callback to a matching C# Action; an
	/// Action left null is skipped.
	/// </summary>
	public class Offerwall : IOfferwallListener
	{
		static readonly string CLASS = $"{Plugin.PAKAGE}Offerwall.Offerwall";

		/// <summary>
		/// Per instance, unlike the static wrapper in InterstitialAd, so several offerwalls can
		/// coexist.
		/// </summary>
		AndroidJavaObject m_jo_offerwall = null;

		#region Action
		/// <summary>
		/// The callback that indicates the fetch has failed
		/// </summary>
		public Action OnFetchFailed;

		/// <summary>
		/// Tell the client that the ad has been successfully loaded and is ready to be displayed.
		/// </summary>
		public Action OnFetchSuccess;

		/// <summary>
		/// Tell the client that the Offerwall is closed
		/// </summary>
		public Action OnClosed;

		/// <summary>
		/// Tell the client that the Offerwall ad has been show.
		/// </summary>
		public Action OnOpened;

		/// <summary>
		/// Tell the client that the Offerwall ad has failed to show.
		/// </summary>
		public Action OnFailed;

		/// <summary>
		/// Tell the client the Offerwall has been skipped before the user would be rewarded
		/// </summary>
		public Action OnSkipped;

		/// <summary>
		/// Tell the client that the Offerwall is finished
		/// </summary>
		public Action OnFinished;
		#endregion

		/// <summary>
		/// Registers this object as the Java listener; Plugin's ActivityContext must already be
		/// available.
		/// </summary>
		public Offerwall()
		{
			Debug.Log("Offerwall::Offerwall()");
			m_jo_offerwall = new AndroidJavaObject(CLASS, this, Singleton<Plugin>.Instance.ActivityContext);
		}

		#region Wrappers
		public void show()
		{
			if (m_jo_offerwall != null)
				m_jo_offerwall.Call("show");
		}

		public void fetch()
		{
			if (m_jo_offerwall != null)
				m_jo_offerwall.Call("fetch");
		}

		/// <summary>
		/// Returns false when no Java object exists instead of throwing.
		/// </summary>
		public bool isAvailable()
		{
			if (m_jo_offerwall != null)
				return m_jo_offerwall.Call<bool>("isAvailable");

			return false;
		}
		#endregion

		#region Listener
		/// <summary>
		/// Callbacks may run on a Java thread, so handlers touching Unity objects may need to defer
		/// work to the main thread.
		/// </summary>
		protected override void onFetchFailed()
		{
			if (OnFetchFailed != null)
				OnFetchFailed();
		}

		protected override void onFetchSuccess()
		{
			if (OnFetchSuccess != null)
				OnFetchSuccess();
		}

		protected override void onClosed()
		{
			if (OnClosed != null)
				OnClosed();
		}

		protected override void onOpened()
		{
			if (OnOpened != null)
				OnOpened();
		}

		protected override void onFailed()
		{
			if (OnFailed != null)
				OnFailed();
		}

		protected override void onSkipped()
		{
			if (OnSkipped != null)
				OnSkipped();
		}

		protected override void onFinished()
		{
			if (OnFinished != null)
				OnFinished();
		}
		#endregion
	}
}

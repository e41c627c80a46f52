// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an interstitial and a banner that
// load a frame later; the banner loads again every minute. NoFill makes loads fail;
// LeaveApplicationOnShow stands for the user tapping a shown interstitial, which leaves the
// application before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static bool NoFill;
		public static bool LeaveApplicationOnShow;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width { get; private set; }
		public int Height { get; private set; }

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// What an interstitial and a banner share: the load and its events.
	/// </summary>
	public abstract class Ad
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public readonly string AdUnitId;
		protected bool m_loaded;

		protected Ad(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Engine.Later(() =>
			{
				m_loaded = !MobileAds.NoFill;
				if (m_loaded)
					Raise(AdLoaded, EventArgs.Empty);
				else
					Raise(AdFailedToLoad, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		protected void Shown(bool leaveApplication)
		{
			Raise(AdOpened, EventArgs.Empty);
			if (leaveApplication)
				Raise(AdLeftApplication, EventArgs.Empty);
			Raise(AdClosed, EventArgs.Empty);
		}

		void Raise<T>(EventHandler<T> handler, T args)
		{
			if (handler != null)
				handler(this, args);
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId)
		{
		}

		public bool IsLoaded()
		{
			return m_loaded;
		}

		/// <summary>
		/// A loaded interstitial opens, then closes a frame later; it is then used up.
		/// </summary>
		public void Show()
		{
			if (!m_loaded)
				return;
			m_loaded = false;
			bool leave = MobileAds.LeaveApplicationOnShow;
			Engine.Later(() => Shown(leave));
		}
	}

	public class BannerView : Ad
	{
		/// <summary>
		/// Seconds of game time after which a banner loads its next ad by itself, as the SDK
		/// refreshes it, until it is destroyed.
		/// </summary>
		public const double REFRESH = 60;

		readonly AdSize m_size;
		readonly AdPosition m_position;
		bool m_destroyed;
		int m_loads;

		public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId)
		{
			m_size = size;
			m_position = position;
		}

		public new void LoadAd(AdRequest request)
		{
			int load = ++m_loads;
			base.LoadAd(request);
			Engine.Later(() =>
			{
				if (load == m_loads && !m_destroyed)
					LoadAd(request);
			}, REFRESH);
		}

		public void Show()
		{
			Console.WriteLine("[banner] shown at " + m_position + " (" + m_size.Width + "x" + m_size.Height + ")" + (m_loaded ? "" : " with no ad"));
		}

		public void Hide()
		{
			Console.WriteLine("[banner] hidden");
		}

		public void Destroy()
		{
			m_destroyed = true;
		}
	}
}

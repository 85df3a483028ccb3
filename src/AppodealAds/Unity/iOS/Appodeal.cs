using UnityEngine;
using AppodealAds.Unity.Common;

using AppodealAds.Unity.iOS;

namespace AppodealAds.Unity.iOS {
	/// <summary>
	/// Callback type with no arguments, for the iOS layer of the ads plugin.
	/// </summary>
	internal delegate void AppodealNativeDelegate();
}


namespace AppodealAds.Unity.Common {
	/// <summary>
	/// IBanner ad listener.
	/// 
	/// The IBannerListener interface defines callback methods that your application can implement to receive
	/// notification from Appodeal when a banner is loaded successfully or loaded with errors.
	/// </summary>
	public interface IBannerAdListener {
		/// <summary>
		/// Raises the banner loaded event.
		/// </summary>
		void onBannerLoaded();

		/// <summary>
		/// Raises the banner failed to load event.
		/// </summary>
		void onBannerFailedToLoad();

		/// <summary>
		/// Raises the banner shown event.
		/// </summary>
		void onBannerShown();

		/// <summary>
		/// Raises the banner clicked event.
		/// </summary>
		void onBannerClicked();
	}

	/// <summary>
	/// IRewardedVideo ad listener.
	/// 
	/// The IVideoAdListener interface defines callback methods that your application can implement to receive
	/// notification from Appodeal when a video is loaded successfully or loaded with errors.
	/// </summary>
	public interface IVideoAdListener {
		/// <summary>
		/// Raises the video loaded event.
		/// </summary>
		void onVideoLoaded();
		
		/// <summary>
		/// Raises the video failed to load event.
		/// </summary>
		void onVideoFailedToLoad();
		
		/// <summary>
		/// Raises the video shown event.
		/// </summary>
		void onVideoShown();
		
		/// <summary>
		/// Raises the video finished event.
		/// </summary>
		void onVideoFinished();
		
		/// <summary>
		/// Raises the video closed event.
		/// </summary>
		void onVideoClosed();
	}
}

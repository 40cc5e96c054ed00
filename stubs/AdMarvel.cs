// Stand-in for the AdMarvel ad SDK's BannerAdListener, which AdMarvelBannerAdListener forwards
// the Java side's banner callbacks to. Each Fire method raises an event of its own.
using System;

namespace AdMarvelAndroidAds
{
	public class BannerAdListener
	{
		public event Action AdMarvelAdReceived, AdMarvelAdClosed, AdMarvelAdClicked, AdMarvelAdRequested, AdMarvelAdExpanded, OnAudioStop, OnAudioStart;
		public event Action<string> AdMarvelAdFailedToReceive, OnAdMarvelVideoEvent;

		internal void FireAdMarvelAdReceived() { AdMarvelAdReceived?.Invoke(); }
		internal void FireAdMarvelAdFailedToReceive(string reason) { AdMarvelAdFailedToReceive?.Invoke(reason); }
		internal void FireAdMarvelAdClosed() { AdMarvelAdClosed?.Invoke(); }
		internal void FireAdMarvelAdClicked() { AdMarvelAdClicked?.Invoke(); }
		internal void FireAdMarvelAdRequested() { AdMarvelAdRequested?.Invoke(); }
		internal void FireAdMarvelAdExpanded() { AdMarvelAdExpanded?.Invoke(); }
		internal void FireOnAudioStop() { OnAudioStop?.Invoke(); }
		internal void FireOnAudioStart() { OnAudioStart?.Invoke(); }
		internal void FireOnAdMarvelVideoEvent(string videoEvent) { OnAdMarvelVideoEvent?.Invoke(videoEvent); }
	}
}

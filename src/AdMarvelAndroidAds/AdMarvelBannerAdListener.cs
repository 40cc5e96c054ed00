/*
 * Relays banner ad callbacks from Java into a C# BannerAdListener: Unity's AndroidJavaProxy routes
 * each Java interface call to the C# method of the same name, which logs it and calls the matching
 * Fire method on the wrapped listener.
 */
using System;
using UnityEngine;

namespace AdMarvelAndroidAds {
	internal class AdMarvelBannerAdListener : AndroidJavaProxy{
		private BannerAdListener listener;

		/// <summary>
		/// The string names the Java interface this proxy implements, with $ marking a nested
		/// interface; the private methods below are reached only when their names match that
		/// interface's methods.
		/// </summary>
		internal AdMarvelBannerAdListener(BannerAdListener listener) : base("com.admarvel.unity.AdmarvelBanner$AdmarvelListener"){
			this.listener = listener;
		}
		private void onReceiveAd(){
			Debug.Log("Unity : onReceiveAd");
			listener.FireAdMarvelAdReceived();
		}

		private void onFailedToReceiveAd(String errorReason){
			Debug.Log("Unity : onFailedToReceiveAd : " + errorReason);
			listener.FireAdMarvelAdFailedToReceive(errorReason);
		}

		private void onClosedAd(){
			Debug.Log("Unity : onClosedAd");
			listener.FireAdMarvelAdClosed();
		}

		private void onClickedAd(){
			Debug.Log("Unity : onClickedAd");
			listener.FireAdMarvelAdClicked();
		}

		private void onRequestAd(){
			Debug.Log("Unity : onRequestAd");
			listener.FireAdMarvelAdRequested();
		}

		private void onExpand(){
			Debug.Log("Unity : onExpand");
			listener.FireAdMarvelAdExpanded();
		}

		private void onAudioStop(){
			Debug.Log("Unity : onAudioStop");
			listener.FireOnAudioStop();
		}

		private void onAudioStart(){
			Debug.Log("Unity : onAudioStart");
			listener.FireOnAudioStart();
		}

		/// <summary>
		/// The event string reaches the listener unchanged.
		/// </summary>
		private void onAdMarvelVideoEvent(String adMarvelVideoEvent){
			Debug.Log("Unity : onAdMarvelVideoEvent : " + adMarvelVideoEvent);
			listener.FireOnAdMarvelVideoEvent(adMarvelVideoEvent);
		}
	}
}

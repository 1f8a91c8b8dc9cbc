// Stand-in for the Chartboost ad service (ChartboostSDK): a plain stand-in, no ads. Each call prints one
// line of what it would show; no Chartboost view is ever open, so the back key is never taken.
using System;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string location;
		CBLocation(string location) { this.location = location; }
		public override string ToString() { return location; }
	}

	public static class CBExternal
	{
		public static void showInterstitial(CBLocation location) { Console.WriteLine("[chartboost] show interstitial at " + location); }
		public static void cacheInterstitial(CBLocation location) { Console.WriteLine("[chartboost] cache interstitial at " + location); }
		public static void showMoreApps(CBLocation location) { Console.WriteLine("[chartboost] show more apps at " + location); }
		public static bool onBackPressed() { return false; }
	}
}

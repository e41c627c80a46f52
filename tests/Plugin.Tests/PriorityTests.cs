/*
 * Checks how Advertising takes its settings from the web service's PRIORIDAD JSON, or in debug
 * from requestPriority, and that a Facebook placement id in that JSON turns on Facebook
 * interstitials.
 */
using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class PriorityTests : Scene
	{
		[Fact]
		public void TheWebServiceSetsThePrioritiesAndTurnsOnFacebook()
		{
			Advertising advertising = Build("{\"PRIORIDAD\":[{\"OC\":2,\"OW\":0,\"CA\":0,\"CAV\":1,\"PRIORIDAD\":\"3,1\",\"ES\":\"1\",\"PV\":\"4,7\",\"BGV\":0,\"FBID\":\"42_7\"}]}", go => AdMob(go));
			Engine.Update(Engine.FRAME);

			// Read against the JSON: OC sets the frequency, OW, CA, CAV and BGV switch their flags
			// with 0 or 1, PRIORIDAD, ES and PV give the in, out and video lists, and FBID gives
			// the placement id.
			Assert.Equal(2, advertising.frequencyInterstitial);
			Assert.False(advertising.enableOfferwall);
			Assert.False(advertising.enableRotationInterstitial);
			Assert.True(advertising.enableRotationVideo);
			Assert.Equal(new[] { 3, 1 }, advertising.priorityInterstital);
			Assert.Equal(new[] { 1 }, advertising.priorityInterstitalOut);
			Assert.Equal(new[] { 4, 7 }, advertising.priorityVideo);
			Assert.False(advertising.enableBannerGameplay);

			AdvertisingAudienceNetwork facebook = SingletonDontDestroy<AdvertisingAudienceNetwork>.Instance;
			Assert.Equal("42_7", facebook.AudienceNetworkPlacementId);
			Assert.True(advertising.isSupportInterstitial(Advertising.FACEBOOK));
			// Support is there at once; availability needs one more frame for the load.
			Engine.Update(Engine.FRAME);
			Assert.True(advertising.isAvailableInterstitial(Advertising.FACEBOOK));
		}

		[Fact]
		public void DebugAppliesRequestPriorityAndBadJsonChangesNothing()
		{
			GameObject go = new GameObject("Advertising");
			go.SetActive(false);
			Advertising advertising = go.AddComponent<Advertising>();
			advertising.debugRequestPriority = true;
			advertising.requestPriority = "{\"PRIORIDAD\":[{\"OC\":4,\"PRIORIDAD\":\"4\"}]}";
			// Activation alone applies the debug priority: no WebService is on this GameObject and
			// no frame runs before the checks.
			go.SetActive(true);
			Assert.Equal(4, advertising.frequencyInterstitial);
			Assert.Equal(new[] { 4 }, advertising.priorityInterstital);

			// In debug, every connect parses requestPriority again.
			advertising.requestPriority = "{\"PRIORIDAD\":[{\"OC\":";
			Engine.Update(Engine.FRAME);
			Assert.Equal(4, advertising.frequencyInterstitial);
			Assert.Equal(new[] { 4 }, advertising.priorityInterstital);
			// The truncated JSON logs an exception and keeps the values from before.
			Assert.Contains("Exception", Log.ToString());
		}
	}
}

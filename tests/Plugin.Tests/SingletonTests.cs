using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class SingletonTests : Scene
	{
		public class Counted
		{
			public static int made;

			public Counted()
			{
				made++;
			}
		}

		[Fact]
		public void SingletonCreatesOnce()
		{
			Assert.Same(Singleton<Counted>.Instance, Singleton<Counted>.Instance);
			Assert.Equal(1, Counted.made);
		}

		[Fact]
		public void SingletonDontDestroyKeepsOneComponent()
		{
			// None in the scene: a hidden GameObject is made for it.
			AdvertisingAppNext made = SingletonDontDestroy<AdvertisingAppNext>.Instance;
			Assert.Equal(HideFlags.DontSave, made.gameObject.hideFlags);
			Assert.Same(made, SingletonDontDestroy<AdvertisingAppNext>.Instance);

			Engine.Clear();
			GameObject first = new GameObject("first");
			AdvertisingAppNext scene = first.AddComponent<AdvertisingAppNext>();
			Assert.Same(scene, SingletonDontDestroy<AdvertisingAppNext>.Instance);

			// A second copy destroys its own GameObject in Awake.
			GameObject second = new GameObject("second");
			second.AddComponent<AdvertisingAppNext>();
			Assert.True(second == null);
			Assert.True(first != null);
			Assert.Same(scene, SingletonDontDestroy<AdvertisingAppNext>.Instance);
		}

		[Fact]
		public void AComponentFoundBeforeItsAwakeStays()
		{
			// Advertising's Awake applies the debug FBID through the Audience Network's Instance,
			// which finds that component on the same GameObject before its own Awake.
			GameObject go = new GameObject("Advertising");
			go.SetActive(false);
			Advertising advertising = go.AddComponent<Advertising>();
			advertising.debugRequestPriority = true;
			advertising.requestPriority = "{\"PRIORIDAD\":[{\"FBID\":\"42_7\"}]}";
			AdvertisingAudienceNetwork facebook = go.AddComponent<AdvertisingAudienceNetwork>();
			go.SetActive(true);
			Assert.True(go != null);
			Assert.Same(facebook, SingletonDontDestroy<AdvertisingAudienceNetwork>.Instance);
			Assert.True(advertising.isSupportInterstitial(Advertising.FACEBOOK));
		}
	}
}

using Plugin;
using UnityEngine;
using Xunit;

namespace PluginTests
{
	public class WebServiceTests : Scene
	{
		[Fact]
		public void SendsTheApplicationAndKeepsTheRegisteredUser()
		{
			Build(null, go => { });
			Assert.Equal(APP, WebService.getApplicationId());
			Assert.NotNull(WebService.getContext());

			Engine.Update(Engine.FRAME);
			int registered = Stubs.WebServer.Users(APP).Count;
			Assert.Equal(registered, WebService.getUserId());
			Assert.Contains("User ID: " + registered, Log.ToString());
			// No configuration for the application: the priorities fail and change nothing.
			Assert.Contains("Advertising Request http web service error : 404", Log.ToString());

			// The start scene loaded again: its copy is destroyed and registers no one.
			Build(null, go => { });
			Engine.Update(Engine.FRAME);
			Assert.Equal(registered, Stubs.WebServer.Users(APP).Count);
		}
	}
}

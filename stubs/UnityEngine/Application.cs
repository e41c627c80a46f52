// Stand-in for UnityEngine.Application: Quit raises quitting, and the host ends the player.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static event Action quitting;

		public static void Quit()
		{
			if (quitting != null)
				quitting();
		}
	}
}

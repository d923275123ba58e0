/*
 * Called by Zip before it uses the C1 zip library. The library is referenced by the program
 * itself, so there is nothing to unpack or load here.
 */
namespace Norvovik.Util
{
	public static class DllLoader
	{
		public static void Inicijalizacija()
		{
		}
	}
}

// Stand-in for Chartboost's CBLocation: a named place in the app where an ad may be shown.
namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		public static readonly CBLocation Pause = new CBLocation("Pause");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}
}

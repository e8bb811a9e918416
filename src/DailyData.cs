/// <summary>
/// Per-day record of counters and a task list, filled only through its constructor; the list is
/// kept as the same object that was passed in.
/// </summary>
public class DailyData {

	public string dayStr;
	public int ponponCount;
	public int getCoinCount;
	public int kujiCount;
	public int feverCount;
	public System.Collections.Generic.List<NinmuData> ninmuList;

	public DailyData(string aDayStr, int aPonponCount,int aGetCoinCount,int aKujiCount,int aFeverCount,
		System.Collections.Generic.List<NinmuData> aNinmuList){
		dayStr = aDayStr;
		ponponCount = aPonponCount;
		getCoinCount = aGetCoinCount;
		kujiCount = aKujiCount;
		feverCount = aFeverCount;
		ninmuList = aNinmuList;
	}
}

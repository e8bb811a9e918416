/*
 * Holds game-wide tuning values: counts, prices, intervals in seconds, ad frequencies as one-in-N
 * ratios, and publish settings.
 */
using UnityEngine;

public class ConstManager  {
	//現在ゲームのバージョン 文字列で検証できるように変更
	public const string gameCurrentVersion = "1.0";
	/// <summary>
	/// Size of the interior item list, separate from the cap on how many of one item can be held.
	/// </summary>
	public const int interiorItemListCount = 40;
	//インテリアアイテムを最大で所持できる数
	public const int interiorItemMaxGetCount = 11;
	public const int roomListCount = 100;
	/// <summary>
	/// Sets how many entries InitialSetting builds, one for each TypeOfCharacter value from 0
	/// upward.
	/// </summary>
	public const int charaListCount = 30;

	//くじの値段
	public const int kujiPrice = 50000;

	//コイン係数
	public const int coinRatioForDifficulty = 500;

	//紅葉を降らせる間隔(秒)
	public const int fallFeverLeafInterval = 600;
	//たま手降りの間隔(秒)
	public const int fallTamateInterval = 450;


	//刀の同時表示数
	public const int katanaMaxDisplayCount = 15;
	//刀の生成間隔
	public const int katanaGenerateInterval = 15;

	//ビデオ広告のご褒美
	public const int rewardCoinVideoAd = 20000;

	//バナーを何回に1回表示するか
	public const int bannerAdCount = 2;
	//動画を何回に1回表示するか
	public const int videoAdCount = 3;
	//インタースティシャルを何回に1回表示するか
	public const int interstitialAdCount = 3;


	//公開対象端末
	public static TypeOfPublish typeOfPublish = TypeOfPublish.TestNinmuCharaNothing;

	//ストアのURL
	public static string appStoreURL = string.Empty;
	/// <summary>
	/// These statics start empty and, unlike the consts, can be assigned at runtime.
	/// </summary>
	public static string androidStoreURL = string.Empty;

	//MaioのSSPKey
	public static string bannerSSP = string.Empty;
	public static string movieSSP = string.Empty;
	public static string interstitialSSP = string.Empty;

	//広告のゾーンID v3.0.0
	public static string adFreqOnCleanAll = string.Empty;
	public static string adFreqAfterKuji = string.Empty;
}

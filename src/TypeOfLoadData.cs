/// <summary>
/// The five loading steps, used as indices.
/// </summary>
public enum TypeOfLoadData
{
	AppStartData = 0,
	SaveUserData = 1,
	CharacterWordsListLoad = 2,
	CharacterWordsListSaveData = 3,
	TimeStamp = 4
}

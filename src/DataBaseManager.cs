/*
 * Reads the CharacterDataSheet table through SimpleSQL and turns it into one list of per-character
 * frequency values for each room, cached for the life of the singleton. Both caches are filled
 * lazily by whichever runs first, Start or the first lookup, so queries made before Start still
 * work. Lookups index rooms by TypeOfRoom value and characters by TypeOfCharacter value, so the
 * table's row order and both enum orders have to line up.
 */
using System.Collections.Generic;
using System.Globalization;
using SimpleSQL;
using UnityEngine;

/// <summary>
/// Pairs a room id with frequencies indexed by TypeOfCharacter value; instances are built by
/// CreateCharacterFreqDatasheet.
/// </summary>
public class CharacterFreqDatasheet
{
    public int roomID;
    public List<float> characterFreqDataList;

    public CharacterFreqDatasheet(int aRoomID, List<float> aCharacterFreqDataList)
    {
        roomID = aRoomID;
        characterFreqDataList = aCharacterFreqDataList;
    }
}

public class DataBaseManager : SingletonMonoBehaviour<DataBaseManager>
{
    /// <summary>
    /// Assigned from outside this code, for example in the Inspector. Every query in this class
    /// goes through it.
    /// </summary>
    public SimpleSQLManager dbManager;
    private List<CharacterDatasheetClass> cDatasheetList;
    private List<CharacterFreqDatasheet> characterFreqList;

    void Start()
    {
        if (this != DataBaseManager.Instance)
        {
            // For a duplicate, the whole GameObject is destroyed, not just this component.
            Destroy(gameObject);
            return;
        }

        if (cDatasheetList == null) cDatasheetList = dbManager.Query<CharacterDatasheetClass>("SELECT * FROM CharacterDataSheet");
        if (characterFreqList == null) CreateCharacterFreqDatasheet();
    }

    /// <summary>
    /// Returns at once if the cache exists, so the table is parsed only once. Rows are taken by
    /// position: row i of the query result becomes entry i, which CharacterFreqDatasheet later
    /// reads as room i. The query must return at least ConstManager.roomListCount rows, or the
    /// indexing throws.
    /// </summary>
    void CreateCharacterFreqDatasheet()
    {
        if (cDatasheetList == null) cDatasheetList = dbManager.Query<CharacterDatasheetClass>("SELECT * FROM CharacterDataSheet");
        if (characterFreqList != null) return;

        characterFreqList = new List<CharacterFreqDatasheet>();
        for(int i = 0; i < ConstManager.roomListCount; i++)
        {
            CharacterDatasheetClass datasheet = cDatasheetList[i];
            List<float> newList = new List<float>();

            for(int j = 0; j < ConstManager.charaListCount; j++)
            {
                // Casting the loop index to TypeOfCharacter means list position j holds the value
                // for enum value j. Indexes with no case in CharacterFrequency get 0.
                newList.Add(CharacterFrequency(datasheet, (TypeOfCharacter)j));
            }
            // RoomID is stored, but lookups ignore it and use list position instead.
            characterFreqList.Add(new CharacterFreqDatasheet(datasheet.RoomID, newList));
        }
    }

    /// <summary>
    /// Returns the cached sheet for a room by its enum value; a value at or beyond the cache's
    /// length throws.
    /// </summary>
    public CharacterFreqDatasheet CharacterFreqDatasheet(TypeOfRoom roomType)
    {
        if (cDatasheetList == null) cDatasheetList = dbManager.Query<CharacterDatasheetClass>("SELECT * FROM CharacterDataSheet");
        if (characterFreqList == null) CreateCharacterFreqDatasheet();

        return characterFreqList[(int)roomType];
    }

    /// <summary>
    /// Lists the characters that can appear in a room, meaning those with a frequency above zero,
    /// in enum order. A sheet with zero or negative values for every character yields an empty
    /// list.
    /// </summary>
    public List<TypeOfCharacter> CharacterListInRoom(TypeOfRoom roomType)
    {
        List<TypeOfCharacter> characterList = new List<TypeOfCharacter>();

        CharacterFreqDatasheet characterFreqDatasheet = this.CharacterFreqDatasheet(roomType);
        for (int i = 0; i < characterFreqDatasheet.characterFreqDataList.Count; i++)
        {
            float characterFreqData = characterFreqDatasheet.characterFreqDataList[i];
            if (characterFreqData > 0)
            {
                characterList.Add((TypeOfCharacter)i);
            }
        }

        return characterList;
    }

    /// <summary>
    /// Maps a character to its column in the row. Types without a case, including any cast index
    /// beyond the named ones, return 0 without reading the row.
    /// </summary>
    public float CharacterFrequency(CharacterDatasheetClass datasheet, TypeOfCharacter typeOfCharacter)
    {
        // The columns are stored as text with a dot as decimal separator, whatever the device's
        // locale. float.Parse throws on empty or non-numeric cells.
        switch (typeOfCharacter)
        {
            case TypeOfCharacter.Sayo:
                return float.Parse(datasheet.Sayo, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Imaken:
                return float.Parse(datasheet.Imaken, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Midare:
                return float.Parse(datasheet.Midare, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Yagen:
                return float.Parse(datasheet.Yagen, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Nakigitsune:
                return float.Parse(datasheet.Nakigitsune, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Horikawa:
                return float.Parse(datasheet.Horikawa, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Heshikiri:
                return float.Parse(datasheet.Heshikiri, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Mutsu:
                return float.Parse(datasheet.Mutsu, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Kasen:
                return float.Parse(datasheet.Kasen, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Okuri:
                return float.Parse(datasheet.Okuri, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Honebami:
                return float.Parse(datasheet.Honebami, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Namazu:
                return float.Parse(datasheet.Namazu, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Yamato:
                return float.Parse(datasheet.Yamato, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Souza:
                return float.Parse(datasheet.Souza, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Yamanba:
                return float.Parse(datasheet.Yamanba, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Syokudai:
                return float.Parse(datasheet.Syokudai, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Shishio:
                return float.Parse(datasheet.Shishio, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Iwa:
                return float.Parse(datasheet.Iwa, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Kosetsu:
                return float.Parse(datasheet.Kosetsu, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Kashu:
                return float.Parse(datasheet.Kashu, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Taro:
                return float.Parse(datasheet.Taro, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Ishikiri:
                return float.Parse(datasheet.Ishikiri, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Hotaru:
                return float.Parse(datasheet.Hotaru, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Ichigo:
                return float.Parse(datasheet.Ichigo, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Tanuki:
                return float.Parse(datasheet.Tanuki, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Uguisu:
                return float.Parse(datasheet.Uguisu, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Tsurumaru:
                return float.Parse(datasheet.Tsurumaru, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Mikazuki:
                return float.Parse(datasheet.Mikazuki, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Izumi:
                return float.Parse(datasheet.Izumi, CultureInfo.InvariantCulture);
            case TypeOfCharacter.Kogitsune:
                return float.Parse(datasheet.Kogitsune, CultureInfo.InvariantCulture);
            default:
                return 0;
        }
    }
}

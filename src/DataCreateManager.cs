/*
 * Supplies display text, sprites, rarity tiers and reward mappings for the game's characters,
 * interior items, rooms and TypeOfNinmu tasks, all from hard-coded tables, plus two tallies read
 * from other managers. NinmuTitleString is the main composer: for numeric ranges of TypeOfNinmu it
 * decodes the value into an InteriorItem, a TypeOfCharacter or a TypeOfRoom, then calls
 * ItemTitleWithSpotAndTypeOfInteriorItem, GetCharacterName or GetRoomTitleText to fill in the
 * title. GetRewardForCompCharacter and GetRewardNinmuOfChainCharacter are inverse tables over the
 * same thirty pairs. Sprites are loaded from Resources paths built from enum values. The only
 * outside state is read through the InteriorItemManager and GrossPlayDataManager singletons.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene component reached through the generic singleton base. It keeps no fields of its own, so
/// each result depends only on the arguments, the Resources assets and, for the two kind counts,
/// the other managers' current data.
/// </summary>
public class DataCreateManager : SingletonMonoBehaviour<DataCreateManager>
{
    private void Start()
    {
        // Instance is provided by SingletonMonoBehaviour. When another component already holds
        // that role, this copy removes itself so that a duplicate placed in a later scene does not
        // stay alive beside the first.
        if (this != Instance)
        {
            // Destroying the GameObject, not just this component, also removes anything else
            // attached to the duplicate. Unity performs the destruction at the end of the current
            // frame.
            Destroy (this.gameObject);
            return;
        }
    }
    /// <summary>
    /// Builds the title for a TypeOfNinmu. Named members are tested first and raw numeric ranges
    /// second, so a named member whose value lies in a range still gets its own text. reqCount is
    /// inserted with "{0:#,0}", which groups thousands by the current culture: 1234 becomes "1,234"
    /// under an English culture, and 0 stays "0". When isNikka is true, the counted and range
    /// titles get the same fixed prefix put in front. The result is string.Empty when nothing
    /// matches.
    /// </summary>
    public string NinmuTitleString( TypeOfNinmu aTypeOfNinmu , int reqCount , bool isNikka )
    {
        if ( aTypeOfNinmu == TypeOfNinmu.Ponpon )
        {
            // Each counted branch formats reqCount the same way. A negative count keeps its minus
            // sign, so -5 becomes "-5", and the prefix test below is applied after the whole
            // sentence is built.
            string titleString = string.Format("{0:#,0}", reqCount ) + "回、ぽんぽんせよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.GetCoin )
        {
            string titleString = "金貨を" + string.Format("{0:#,0}", reqCount ) + "枚集めよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.PlayKuji )
        {
            string titleString = string.Format("{0:#,0}", reqCount ) + "回、くじを引け";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.Fever )
        {
            string titleString = "祭りモードを" + string.Format("{0:#,0}", reqCount ) + "回発動せよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.InteriorKind )
        {
            string titleString = "骨董品を" + string.Format("{0:#,0}", reqCount ) + "種類収集せよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.CharacterKind )
        {
            string titleString ="刀剣男士を"+ string.Format("{0:#,0}", reqCount ) + "種類見つけよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.RoomKind )
        {
            string titleString = string.Format("{0:#,0}", reqCount ) + "種類の部屋を発見せよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.GetSpecialRoom)
        {
            string titleString = "隠された部屋を"+string.Format("{0:#,0}", reqCount ) + "種類、解放せよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.LoginCount )
        {
            string titleString = "初めてのぽんぽんから" + string.Format("{0:#,0}", reqCount ) + "日間、経過";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.DailyLogin )
        {
            // These three titles are fixed strings. reqCount and isNikka are ignored, so even a
            // daily variant gets no prefix.
            return "本日のぽんぽん合戦開幕";
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.ShareTwitter )
        {
            return "刀剣男士をtwitterで拡散せよ";
        }
        else if ( aTypeOfNinmu == TypeOfNinmu.Review )
        {
            return "アプリのレビューをいれよ";
        }
        else if ( (int)aTypeOfNinmu >= 100 && (int)aTypeOfNinmu < 200 )
        {
            // Kakejiku is the starting value, so 100 to 124 need no test of their own.
            TypeOfInteriorSpot itemSpot = TypeOfInteriorSpot.Kakejiku;
            // Bounds are half-open: 125 and 149 are Tsubo, 150 is Fusuma, and 175 through 199 are
            // Kabin.
            if ( (int)aTypeOfNinmu >= 125 && (int)aTypeOfNinmu < 150 )
                itemSpot = TypeOfInteriorSpot.Tsubo;
            else if ( (int)aTypeOfNinmu >= 150 && (int)aTypeOfNinmu < 175 )
                itemSpot = TypeOfInteriorSpot.Fusuma;
            else if ( (int)aTypeOfNinmu >= 175 && (int)aTypeOfNinmu < 200 )
                itemSpot = TypeOfInteriorSpot.Kabin;
            // Worked example: 130 falls in 125 to 149, so the spot is Tsubo, and 130 % 25 = 5
            // gives (TypeOfInteriorItem)5. A remainder with no title case makes the lookup below
            // return an empty item title.
            InteriorItem anItem = new InteriorItem( itemSpot , (TypeOfInteriorItem)((int)aTypeOfNinmu % 25) );
            string itemTitle = ItemTitleWithSpotAndTypeOfInteriorItem( anItem );
            // The item name is wrapped in Japanese quotation brackets before the fixed ending is
            // appended.
            string titleString = "「" + itemTitle + "」を手に入れよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( (int)aTypeOfNinmu >= 200 && (int)aTypeOfNinmu < 300 )
        {
            // Values 200 to 299 encode a character as the value minus 200, so 203 gives
            // (TypeOfCharacter)3. A value with no name case yields an empty name between the
            // brackets.
            string charName = GetCharacterName( (TypeOfCharacter)((int)aTypeOfNinmu - 200) );
            string titleString = "「" + charName + "」を見つけよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }
        else if ( (int)aTypeOfNinmu >= 300 )
        {
            // Every value of 300 and above is a room: 312 gives (TypeOfRoom)12. The range has no
            // upper bound, and GetRoomTitleText falls back to a generic name, so this branch
            // always yields a non-empty title.
            string roomTitle = GetRoomTitleText( (TypeOfRoom)((int)aTypeOfNinmu - 300) );
            // The embedded newline and leading spaces split the room title over two lines, with
            // the second line indented.
            string titleString = "「"+roomTitle+"」に現れる\n      刀剣男士を全て見つけよ";
            return isNikka ? "今日中に"+titleString : titleString;
        }

        // Reached only by values below 100 that match none of the named members above.
        return string.Empty;
    }
    /// <summary>
    /// Formats val with thousands grouping, then wraps each comma in a Unity rich-text size tag so
    /// the separators draw at size 15 in a text component with rich text enabled. For example,
    /// 12345 becomes "12&lt;size=15&gt;,&lt;/size&gt;345", while 999 has no comma and is returned
    /// as "999".
    /// </summary>
    public string CoinHoboString( int val )
    {
        string retVal = string.Format("{0:#,0}", val );
        return retVal.Replace(",", "<size=15>,</size>" );
    }
    public Sprite GetCharacterTrademarkImage( TypeOfCharacter type ) 
    {
        // Asset file numbers start at 1 while the enum value is used as-is, so (TypeOfCharacter)0
        // loads "Textures/Character_Trademark/T_C1". Resources.Load returns null when no sprite
        // exists at the path.
        int fileNumber = (int)type + 1;
        var imagePath = "Textures/Character_Trademark/T_C" + fileNumber;
        return Resources.Load<Sprite> (imagePath);
    }
    public Sprite GetCharacterChainImage( TypeOfCharacter type )
    {
        // Same one-based numbering as the trademark image, but from the Character_Chain folder
        // with a C_C prefix, so (TypeOfCharacter)4 loads "C_C5".
        int fileNumber = (int)type + 1;
        var imagePath = "Textures/Character_Chain/C_C" + fileNumber;
        return Resources.Load<Sprite> (imagePath);
    }
    /// <summary>
    /// Returns a rarity tier from 1 to 5 for the thirty named characters: five are in tier 1, seven
    /// each in tiers 2 to 4, and four in tier 5. Unlisted values fall through to tier 1, so a
    /// character missing here counts as the lowest tier without any error.
    /// </summary>
    public int CharacterReality( TypeOfCharacter type )
    {
        switch( type )
        {
            case TypeOfCharacter.Sayo:
            case TypeOfCharacter.Imaken:
            case TypeOfCharacter.Midare:
            case TypeOfCharacter.Yagen:
            case TypeOfCharacter.Nakigitsune:
                return 1;
            case TypeOfCharacter.Horikawa:
            case TypeOfCharacter.Heshikiri:
            case TypeOfCharacter.Mutsu:
            case TypeOfCharacter.Kasen:
            case TypeOfCharacter.Okuri:
            case TypeOfCharacter.Honebami:
            case TypeOfCharacter.Namazu:
                return 2;
            case TypeOfCharacter.Yamato:
            case TypeOfCharacter.Souza:
            case TypeOfCharacter.Yamanba:
            case TypeOfCharacter.Syokudai:
            case TypeOfCharacter.Shishio:
            case TypeOfCharacter.Iwa:
            case TypeOfCharacter.Kosetsu:
                return 3;
            case TypeOfCharacter.Kashu:
            case TypeOfCharacter.Taro:
            case TypeOfCharacter.Ishikiri:
            case TypeOfCharacter.Hotaru:
            case TypeOfCharacter.Ichigo:
            case TypeOfCharacter.Tanuki:
            case TypeOfCharacter.Uguisu:
                return 4;
            case TypeOfCharacter.Tsurumaru:
            case TypeOfCharacter.Mikazuki:
            case TypeOfCharacter.Izumi:
            case TypeOfCharacter.Kogitsune:
                return 5;
            default:
                return 1;
        }
    }
    /// <summary>
    /// Rarity tier from 1 to 4 for the ten interior item themes, with four, three, two and one
    /// themes per tier respectively. Any other value is treated as tier 1.
    /// </summary>
    public int InteriorReality( TypeOfInteriorItem type )
    {
        switch( type )
        {
            case TypeOfInteriorItem.Colorful:
            case TypeOfInteriorItem.Jiba:
            case TypeOfInteriorItem.Muromachi:
            case TypeOfInteriorItem.Kamakura:
                return 1;
            case TypeOfInteriorItem.Shinsengumi:
            case TypeOfInteriorItem.Kinsei:
            case TypeOfInteriorItem.Oda:
                return 2;
            case TypeOfInteriorItem.WhiteSilver:
            case TypeOfInteriorItem.BlueBlack:
                return 3;
            case TypeOfInteriorItem.Heian:
                return 4;
            default:
                return 1;
        }
    }
    /// <summary>
    /// Display name for each of the thirty characters. Values without a case return string.Empty,
    /// which NinmuTitleString then places between its brackets unchanged.
    /// </summary>
    public string GetCharacterName( TypeOfCharacter type )
    {
        switch( type )
        {		
            case TypeOfCharacter.Sayo:
                return "小夜左文字";
            case TypeOfCharacter.Imaken:
                return "今剣";
            case TypeOfCharacter.Midare:
                return "乱藤四郎";
            case TypeOfCharacter.Yagen:
                return "薬研藤四郎";
            case TypeOfCharacter.Nakigitsune:
                return "鳴狐";
            case TypeOfCharacter.Horikawa:
                return "堀川国広";
            case TypeOfCharacter.Heshikiri:
                return "へし切長谷部";
            case TypeOfCharacter.Mutsu:
                return "陸奥守吉行";
            case TypeOfCharacter.Kasen:
                return "歌仙兼定";
            case TypeOfCharacter.Okuri:
                return "大俱利伽羅";
            case TypeOfCharacter.Honebami:
                return "骨喰藤四郎";
            case TypeOfCharacter.Namazu:
                return "鯰尾藤四郎";
            case TypeOfCharacter.Yamato:
                return "大和守安定";
            case TypeOfCharacter.Souza:
                return "宗三左文字";
            case TypeOfCharacter.Yamanba:
                return "山姥切国広";
            case TypeOfCharacter.Syokudai:
                return "燭台切光忠";
            case TypeOfCharacter.Shishio:
                return "獅子王";
            case TypeOfCharacter.Iwa:
                return "岩融";
            case TypeOfCharacter.Kosetsu:
                return "江雪左文字";
            case TypeOfCharacter.Kashu:
                return "加州清光";
            case TypeOfCharacter.Taro:
                return "太郎太刀";
            case TypeOfCharacter.Ishikiri:
                return "石切丸";
            case TypeOfCharacter.Hotaru:
                return "蛍丸";
            case TypeOfCharacter.Ichigo:
                return "一期一振";
            case TypeOfCharacter.Tanuki:
                return "同田貫正国";
            case TypeOfCharacter.Uguisu:
                return "鶯丸";
            case TypeOfCharacter.Tsurumaru:
                return "鶴丸国永";
            case TypeOfCharacter.Mikazuki:
                return "三日月宗近";
            case TypeOfCharacter.Izumi:
                return "和泉守兼定";
            case TypeOfCharacter.Kogitsune:
                return "小狐丸";
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Maps each of the thirty CompChara_* TypeOfNinmu members (ten per Dou4, Dou3 and Dou2 group,
    /// one per theme) to the character granted for it. The table is the exact inverse of
    /// GetRewardNinmuOfChainCharacter, so any pair added or changed in one must be mirrored in the
    /// other. Any other value returns (TypeOfCharacter)int.MaxValue, which no case here produces,
    /// so callers can compare against it to detect "no reward".
    /// </summary>
    public TypeOfCharacter GetRewardForCompCharacter( TypeOfNinmu ninmuType  )
    {
        //図鑑４班全種類コンプ
        if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Heian )
            return TypeOfCharacter.Mikazuki;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Muromachi )
            return TypeOfCharacter.Taro;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Kamakura )
            return TypeOfCharacter.Hotaru;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Kinsei )
            return TypeOfCharacter.Ichigo;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_BlueBlack )
            return TypeOfCharacter.Ishikiri;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_WhiteSilver )
            return TypeOfCharacter.Kogitsune;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Colorful )
            return TypeOfCharacter.Iwa;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Oda )
            return TypeOfCharacter.Tsurumaru;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Shinsengumi )
            return TypeOfCharacter.Izumi;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou4_Jiba )
            return TypeOfCharacter.Souza;

        //図鑑３班全種類コンプ
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Heian )
            return TypeOfCharacter.Uguisu;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Muromachi )
            return TypeOfCharacter.Okuri;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Kamakura )
            return TypeOfCharacter.Syokudai;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Kinsei )
            return TypeOfCharacter.Horikawa;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_BlueBlack )
            return TypeOfCharacter.Tanuki;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_WhiteSilver )
            return TypeOfCharacter.Kosetsu;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Colorful )
            return TypeOfCharacter.Yamanba;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Oda )
            return TypeOfCharacter.Yagen;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Shinsengumi )
            return TypeOfCharacter.Kashu;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou3_Jiba )
            return TypeOfCharacter.Namazu;

        //図鑑２班全種類コンプ
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Heian )
            return TypeOfCharacter.Imaken;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Muromachi )
            return TypeOfCharacter.Kasen;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Kamakura )
            return TypeOfCharacter.Nakigitsune;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Kinsei )
            return TypeOfCharacter.Mutsu;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_BlueBlack )
            return TypeOfCharacter.Sayo;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_WhiteSilver )
            return TypeOfCharacter.Honebami;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Colorful )
            return TypeOfCharacter.Midare;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Oda )
            return TypeOfCharacter.Heshikiri;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Shinsengumi )
            return TypeOfCharacter.Yamato;
        else if ( ninmuType == TypeOfNinmu.CompChara_Dou2_Jiba )
            return TypeOfCharacter.Shishio;

        // The sentinel is a cast rather than a named member, so switching on it elsewhere reaches
        // default branches: GetCharacterName gives an empty string, CharacterReality gives 1, and
        // CharacterWords gives null.
        return (TypeOfCharacter)int.MaxValue;
    }
    /// <summary>
    /// Reverse lookup from a character to the CompChara_* task that awards it. Each of the thirty
    /// named characters appears exactly once and matches the forward table pair for pair. Unlisted
    /// values return the sentinel (TypeOfNinmu)int.MaxValue.
    /// </summary>
    public TypeOfNinmu GetRewardNinmuOfChainCharacter ( TypeOfCharacter characterType )
    {
        switch( characterType )
        {
            case TypeOfCharacter.Mikazuki:
                return TypeOfNinmu.CompChara_Dou4_Heian;
            case TypeOfCharacter.Taro:
                return TypeOfNinmu.CompChara_Dou4_Muromachi;
            case TypeOfCharacter.Hotaru:
                return TypeOfNinmu.CompChara_Dou4_Kamakura;
            case TypeOfCharacter.Ichigo:
                return TypeOfNinmu.CompChara_Dou4_Kinsei;
            case TypeOfCharacter.Ishikiri:
                return TypeOfNinmu.CompChara_Dou4_BlueBlack;
            case TypeOfCharacter.Kogitsune:
                return TypeOfNinmu.CompChara_Dou4_WhiteSilver;
            case TypeOfCharacter.Iwa:
                return TypeOfNinmu.CompChara_Dou4_Colorful;
            case TypeOfCharacter.Tsurumaru:
                return TypeOfNinmu.CompChara_Dou4_Oda;
            case TypeOfCharacter.Izumi:
                return TypeOfNinmu.CompChara_Dou4_Shinsengumi;
            case TypeOfCharacter.Souza:
                return TypeOfNinmu.CompChara_Dou4_Jiba;
            case TypeOfCharacter.Uguisu:
                return TypeOfNinmu.CompChara_Dou3_Heian;
            case TypeOfCharacter.Okuri:
                return TypeOfNinmu.CompChara_Dou3_Muromachi;
            case TypeOfCharacter.Syokudai:
                return TypeOfNinmu.CompChara_Dou3_Kamakura;
            case TypeOfCharacter.Horikawa:
                return TypeOfNinmu.CompChara_Dou3_Kinsei;
            case TypeOfCharacter.Tanuki:
                return TypeOfNinmu.CompChara_Dou3_BlueBlack;
            case TypeOfCharacter.Kosetsu:
                return TypeOfNinmu.CompChara_Dou3_WhiteSilver;
            case TypeOfCharacter.Yamanba:
                return TypeOfNinmu.CompChara_Dou3_Colorful;
            case TypeOfCharacter.Yagen:
                return TypeOfNinmu.CompChara_Dou3_Oda;
            case TypeOfCharacter.Kashu:
                return TypeOfNinmu.CompChara_Dou3_Shinsengumi;
            case TypeOfCharacter.Namazu:
                return TypeOfNinmu.CompChara_Dou3_Jiba;
            case TypeOfCharacter.Imaken:
                return TypeOfNinmu.CompChara_Dou2_Heian;
            case TypeOfCharacter.Kasen:
                return TypeOfNinmu.CompChara_Dou2_Muromachi;
            case TypeOfCharacter.Nakigitsune:
                return TypeOfNinmu.CompChara_Dou2_Kamakura;
            case TypeOfCharacter.Mutsu:
                return TypeOfNinmu.CompChara_Dou2_Kinsei;
            case TypeOfCharacter.Sayo:
                return TypeOfNinmu.CompChara_Dou2_BlueBlack;
            case TypeOfCharacter.Honebami:
                return TypeOfNinmu.CompChara_Dou2_WhiteSilver;
            case TypeOfCharacter.Midare:
                return TypeOfNinmu.CompChara_Dou2_Colorful;
            case TypeOfCharacter.Heshikiri:
                return TypeOfNinmu.CompChara_Dou2_Oda;
            case TypeOfCharacter.Yamato:
                return TypeOfNinmu.CompChara_Dou2_Shinsengumi;
            case TypeOfCharacter.Shishio:
                return TypeOfNinmu.CompChara_Dou2_Jiba;
            default:
                return (TypeOfNinmu)int.MaxValue;
        }
    }

    /// <summary>
    /// Counts interior item entries whose getCount is above zero, which is the number of distinct
    /// items obtained at least once; extra copies of one item add nothing. The manager's list is
    /// read fresh on each call, so an empty list gives 0.
    /// </summary>
    public int GetInteriorKindCount()
    {
        int retNum = 0;
        List<InteriorItemData> itemList = SingletonMonoBehaviour<InteriorItemManager>.Instance.InteriorItemList;
        foreach( InteriorItemData itemData in itemList )
        {
            if ( itemData.getCount > 0 )
                retNum++;
        }
        return retNum;
    }
    /// <summary>
    /// Same tally over GrossPlayDataManager's per-character counts: each slot with a positive count
    /// adds one, and zero or negative entries are ignored. With counts [0, 3, 1, 0] the result is
    /// 2.
    /// </summary>
    public int GetCharacterKindCount()
    {
        int retNum = 0;
        List<int> countList = SingletonMonoBehaviour<GrossPlayDataManager>.Instance.CGrossPlayData.gCharacterCountList;
        foreach( int count in countList )
        {
            if ( count > 0 )
                retNum++;
        }
        return retNum;
    }

    /// <summary>
    /// Loads every sprite under the spot's Resources folder and picks one by the item type's
    /// numeric value, so the sprite order in each folder must line up with TypeOfInteriorItem. An
    /// index past the end, including on an empty array from a missing folder, throws
    /// IndexOutOfRangeException. The folder is reloaded on every call, and an unknown spot returns
    /// null.
    /// </summary>
    public Sprite ItemImageWithSpotAndTypeOfInteriorItem( InteriorItem aItem )
    {
        switch( aItem.itemSpot )
        {
            case TypeOfInteriorSpot.Kakejiku:
                Sprite[] kakejikuSpriteList = Resources.LoadAll<Sprite> ("Textures/Room_Item/Kakejiku");
                return kakejikuSpriteList[ (int)aItem.itemType ];
            case TypeOfInteriorSpot.Tsubo:
                Sprite[] tsuboSpriteList = Resources.LoadAll<Sprite> ("Textures/Room_Item/Tsubo");
                return tsuboSpriteList[ (int)aItem.itemType ];
            case TypeOfInteriorSpot.Fusuma:
                Sprite[] fusumaSpriteList = Resources.LoadAll<Sprite> ("Textures/Room_Item/Fusuma");
                return fusumaSpriteList[ (int)aItem.itemType ];
            case TypeOfInteriorSpot.Kabin:
                // Kabin items come from the Flower folder rather than a folder named after the
                // spot.
                Sprite[] kabinSpriteList = Resources.LoadAll<Sprite> ("Textures/Room_Item/Flower");
                return kabinSpriteList[ (int)aItem.itemType ];
            default:
                return null;
        }
    }
    /// <summary>
    /// Two-level lookup: the outer switch picks the object word from the spot, and the inner switch
    /// picks the theme wording from the item type, giving forty titles. Any unmatched spot or type
    /// returns string.Empty, which NinmuTitleString passes straight into its bracketed title.
    /// </summary>
    public string ItemTitleWithSpotAndTypeOfInteriorItem( InteriorItem aItem )
    {
        switch( aItem.itemSpot )
        {
            case TypeOfInteriorSpot.Kakejiku:
                switch( aItem.itemType )
                {
                    case TypeOfInteriorItem.Colorful:
                        return "カラフルな掛軸";
                    case TypeOfInteriorItem.Jiba:
                        return "血塗られた掛軸";
                    case TypeOfInteriorItem.WhiteSilver:
                        return "白銀の掛軸";
                    case TypeOfInteriorItem.BlueBlack:
                        return "青黒の掛軸";
                    case TypeOfInteriorItem.Shinsengumi:
                        return "新撰組の掛軸";
                    case TypeOfInteriorItem.Kinsei:
                        return "近世の掛軸";
                    case TypeOfInteriorItem.Oda:
                        return "織田家の掛軸";
                    case TypeOfInteriorItem.Muromachi:
                        return "室町時代の掛軸";
                    case TypeOfInteriorItem.Kamakura:
                        return "鎌倉時代の掛軸";
                    case TypeOfInteriorItem.Heian:
                        return "平安時代の掛軸";
                    default:
                        return string.Empty;
                }
            case TypeOfInteriorSpot.Tsubo:
                switch( aItem.itemType )
                {
                    case TypeOfInteriorItem.Colorful:
                        return "カラフルな壷";
                    case TypeOfInteriorItem.Jiba:
                        return "血塗られた壷";
                    case TypeOfInteriorItem.WhiteSilver:
                        return "白銀の壷";
                    case TypeOfInteriorItem.BlueBlack:
                        return "青黒の壷";
                    case TypeOfInteriorItem.Shinsengumi:
                        return "新撰組の壷";
                    case TypeOfInteriorItem.Kinsei:
                        return "近世の壷";
                    case TypeOfInteriorItem.Oda:
                        return "織田家の壷";
                    case TypeOfInteriorItem.Muromachi:
                        return "室町時代の壷";
                    case TypeOfInteriorItem.Kamakura:
                        return "鎌倉時代の壷";
                    case TypeOfInteriorItem.Heian:
                        return "平安時代の壷";
                    default:
                        return string.Empty;
                }
            case TypeOfInteriorSpot.Fusuma:
                switch( aItem.itemType )
                {
                    case TypeOfInteriorItem.Colorful:
                        return "カラフルなふすま";
                    case TypeOfInteriorItem.Jiba:
                        return "血塗られたふすま";
                    case TypeOfInteriorItem.WhiteSilver:
                        return "白銀のふすま";
                    case TypeOfInteriorItem.BlueBlack:
                        return "青黒のふすま";
                    case TypeOfInteriorItem.Shinsengumi:
                        return "新撰組のふすま";
                    case TypeOfInteriorItem.Kinsei:
                        return "近世のふすま";
                    case TypeOfInteriorItem.Oda:
                        return "織田家のふすま";
                    case TypeOfInteriorItem.Muromachi:
                        return "室町時代のふすま";
                    case TypeOfInteriorItem.Kamakura:
                        return "鎌倉時代のふすま";
                    case TypeOfInteriorItem.Heian:
                        return "平安時代のふすま";
                    default:
                        return string.Empty;
                }
            case TypeOfInteriorSpot.Kabin:
                switch( aItem.itemType )
                {
                    case TypeOfInteriorItem.Colorful:
                        return "カラフルな花瓶";
                    case TypeOfInteriorItem.Jiba:
                        return "血塗られた花瓶";
                    case TypeOfInteriorItem.WhiteSilver:
                        return "白銀の花瓶";
                    case TypeOfInteriorItem.BlueBlack:
                        return "青黒の花瓶";
                    case TypeOfInteriorItem.Shinsengumi:
                        return "新撰組の花瓶";
                    case TypeOfInteriorItem.Kinsei:
                        return "近世の花瓶";
                    case TypeOfInteriorItem.Oda:
                        return "織田家の花瓶";
                    case TypeOfInteriorItem.Muromachi:
                        return "室町時代の花瓶";
                    case TypeOfInteriorItem.Kamakura:
                        return "鎌倉時代の花瓶";
                    case TypeOfInteriorItem.Heian:
                        return "平安時代の花瓶";
                    default:
                        return string.Empty;
                }
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Title for each TypeOfRoom. Cases are grouped as follows: ten Dou4 and ten Dou3 themed rooms;
    /// forty-five Niconico rooms, one for every unordered pair of the ten themes; ten Dou2 rooms;
    /// twenty Tokusyu rooms; and four Bara_Rarity rooms. Unlike the other lookups here, an unknown
    /// value gets a generic fallback title instead of string.Empty.
    /// </summary>
    public string GetRoomTitleText( TypeOfRoom aTypeOfRoom )
    {
        switch( aTypeOfRoom )
        {
            case TypeOfRoom.Dou4_Heian:
                return "蘇った平安時代";
            case TypeOfRoom.Dou4_Muromachi:
                return "蘇った室町時代";
            case TypeOfRoom.Dou4_Kamakura:
                return "蘇った鎌倉時代";
            case TypeOfRoom.Dou4_Kinsei:
                return "蘇った近世";
            case TypeOfRoom.Dou4_BlueBlack:
                return "暗ノ間";
            case TypeOfRoom.Dou4_WhiteSilver:
                return "明ノ間";
            case TypeOfRoom.Dou4_Colorful:
                return "彩ノ間";
            case TypeOfRoom.Dou4_Oda:
                return "信長の間";
            case TypeOfRoom.Dou4_Shinsengumi:
                return "新撰組局長の間";
            case TypeOfRoom.Dou4_Jiba:
                return "血塗られた部屋";                    
            case TypeOfRoom.Dou3_Heian:
                return "平安の間";
            case TypeOfRoom.Dou3_Muromachi:
                return "室町の間";
            case TypeOfRoom.Dou3_Kamakura:
                return "鎌倉の間";
            case TypeOfRoom.Dou3_Kinsei:
                return "近世の間";
            case TypeOfRoom.Dou3_BlueBlack:
                return "青黒い部屋";
            case TypeOfRoom.Dou3_WhiteSilver:
                return "白銀の部屋";
            case TypeOfRoom.Dou3_Colorful:
                return "鮮やかな部屋";
            case TypeOfRoom.Dou3_Oda:
                return "織田家重臣の間";
            case TypeOfRoom.Dou3_Shinsengumi:
                return "新撰組副長の間";
            case TypeOfRoom.Dou3_Jiba:
                return "自決の間";

            // The order of the two themes in Niconico member names is not consistent (Kinsei_Oda
            // but BlueBlack_Oda), so search for both orders before adding or looking up a pair.
            case TypeOfRoom.Niconico_Muromachi_Heian:
                return "平安と室町の間";
            case TypeOfRoom.Niconico_Kamakura_Heian:
                return "平安と鎌倉の間";
            case TypeOfRoom.Niconico_Kinsei_Heian:
                return "平安と近世の間";
            case TypeOfRoom.Niconico_BlueBlack_Heian:
                return "青黒い平安の間";
            case TypeOfRoom.Niconico_WhiteSilver_Heian:
                return "白銀の平安の間";
            case TypeOfRoom.Niconico_Colorful_Heian:
                return "鮮やかな平安の間";
            case TypeOfRoom.Niconico_Oda_Heian:
                return "織田家と平安時代";
            case TypeOfRoom.Niconico_Shinsengumi_Heian:
                return "新撰組と平安時代";
            case TypeOfRoom.Niconico_Jiba_Heian:
                return "平安の刃の間";
            case TypeOfRoom.Niconico_Muromachi_Kamakura:
                return "鎌倉と室町の間";
            case TypeOfRoom.Niconico_Kinsei_Muromachi:
                return "室町と近世の間";
            case TypeOfRoom.Niconico_BlueBlack_Muromachi:
                return "青黒い室町の間";
            case TypeOfRoom.Niconico_WhiteSilver_Muromachi:
                return "白銀の室町の間";
            case TypeOfRoom.Niconico_Colorful_Muromachi:
                return "鮮やかな室町の間";
            case TypeOfRoom.Niconico_Oda_Muromachi:
                return "織田家と室町時代";
            case TypeOfRoom.Niconico_Shinsengumi_Muromachi:
                return "新撰組と室町時代";
            case TypeOfRoom.Niconico_Jiba_Muromachi:
                return "室町の刃の間";
            case TypeOfRoom.Niconico_Kinsei_Kamakura:
                return "鎌倉と近世の間";
            case TypeOfRoom.Niconico_BlueBlack_Kamakura:
                return "青黒い鎌倉の間";
            case TypeOfRoom.Niconico_WhiteSilver_Kamakura:
                return "白銀の鎌倉の間";
            case TypeOfRoom.Niconico_Colorful_Kamakura:
                return "鮮やかな鎌倉の間";
            case TypeOfRoom.Niconico_Oda_Kamakura:
                return "織田家と鎌倉時代";
            case TypeOfRoom.Niconico_Shinsengumi_Kamakura:
                return "新撰組と鎌倉時代";
            case TypeOfRoom.Niconico_Jiba_Kamakura:
                return "鎌倉の刃の間";
            case TypeOfRoom.Niconico_BlueBlack_Kinsei:
                return "青黒い近世の間";
            case TypeOfRoom.Niconico_WhiteSilver_Kinsei:
                return "白銀の近世の間";
            case TypeOfRoom.Niconico_Colorful_Kinsei:
                return "鮮やかな近世の間";
            case TypeOfRoom.Niconico_Kinsei_Oda:
                return "織田家と近世の間";
            case TypeOfRoom.Niconico_Shinsengumi_Kinsei:
                return "新撰組と近世の間";
            case TypeOfRoom.Niconico_Jiba_Kinsei:
                return "近世の刃の間";
            case TypeOfRoom.Niconico_WhiteSilver_BlueBlack:
                return "明暗の間";
            case TypeOfRoom.Niconico_Colorful_BlueBlack:
                return "\u0008彩暗の間";
            case TypeOfRoom.Niconico_BlueBlack_Oda:
                return "織田家の闇の間";
            case TypeOfRoom.Niconico_BlueBlack_Shinsengumi:
                return "新撰組の闇の間";
            case TypeOfRoom.Niconico_Jiba_BlueBlack:
                return "青黒い刃の間";
            case TypeOfRoom.Niconico_Colorful_WhiteSilver:
                return "明彩の間";
            case TypeOfRoom.Niconico_WhiteSilver_Oda:
                return "織田家の光の間";
            case TypeOfRoom.Niconico_WhiteSilver_Shinsengumi:
                return "新撰組の光の間";
            case TypeOfRoom.Niconico_Jiba_WhiteSilver:
                return "白銀の刃の間";
            case TypeOfRoom.Niconico_Colorful_Oda:
                return "織田家の彩の間";
            case TypeOfRoom.Niconico_Colorful_Shinsengumi:
                return "新撰組の彩の間";
            case TypeOfRoom.Niconico_Colorful_Jiba:
                return "彩の刃の間";
            case TypeOfRoom.Niconico_Shinsengumi_Oda:
                return "織田家と新撰組の間";
            case TypeOfRoom.Niconico_Jiba_Oda:
                return "織田家と自刃の間";
            case TypeOfRoom.Niconico_Jiba_Shinsengumi:
                return "新撰組と自刃の間";

            //図鑑２班
            case TypeOfRoom.Dou2_Heian:
                return "平安の香の間";
            case TypeOfRoom.Dou2_Muromachi:
                return "室町の香の間";
            case TypeOfRoom.Dou2_Kamakura:
                return "鎌倉の香の間";
            case TypeOfRoom.Dou2_Kinsei:
                return "近世の香の間";
            case TypeOfRoom.Dou2_BlueBlack:
                return "青黒い香の間";
            case TypeOfRoom.Dou2_WhiteSilver:
                return "白銀の香の間";
            case TypeOfRoom.Dou2_Colorful:
                return "\u0008彩の香の間";
            case TypeOfRoom.Dou2_Oda:
                return "織田家方面軍の部屋";
            case TypeOfRoom.Dou2_Shinsengumi:
                return "新撰組組長の間";
            case TypeOfRoom.Dou2_Jiba:
                return "血の香の間";
            //特殊部屋
            case TypeOfRoom.Tokusyu1:
                return "歴史の間";
            case TypeOfRoom.Tokusyu2:
                return "平安狂の間";
            case TypeOfRoom.Tokusyu3:
                return "鎌倉爆風の間";
            case TypeOfRoom.Tokusyu4:
                return "室町爆風の間";
            case TypeOfRoom.Tokusyu5:
                return "文明開化の間";
            case TypeOfRoom.Tokusyu6:
                return "大義の間";
            case TypeOfRoom.Tokusyu7:
                return "明暗郢曲の間";
            case TypeOfRoom.Tokusyu8:
                return "明暗の守護の間";
            case TypeOfRoom.Tokusyu9:
                return "明暗の御伽草子の間";
            case TypeOfRoom.Tokusyu10:
                return "京都所縁の間";
            case TypeOfRoom.Tokusyu11:
                return "浮世離れの部屋";
            case TypeOfRoom.Tokusyu12:
                return "宣教師庇護の部屋";
            case TypeOfRoom.Tokusyu13:
                return "来る者拒まずの間";
            case TypeOfRoom.Tokusyu14:
                return "戦の間";
            case TypeOfRoom.Tokusyu15:
                return "悲壮の間";
            case TypeOfRoom.Tokusyu16:
                return "昇天の間";
            case TypeOfRoom.Tokusyu17:
                return "魔王の落日の間";
            case TypeOfRoom.Tokusyu18:
                return "誠義の残照の間";
            case TypeOfRoom.Tokusyu19:
                return "革新の間";
            case TypeOfRoom.Tokusyu20:
                return "想零の間";
            //その他
            case TypeOfRoom.Bara_Rarity5:
                return "将軍の間";
            case TypeOfRoom.Bara_Rarity4:
                return "偉大な武士の間";
            case TypeOfRoom.Bara_Rarity3:
                return "高名な武士の間";
            case TypeOfRoom.Bara_Rarity2:
                return "名も無き武士の間";
            default:
                // Fallback for every value without a case, including room numbers derived by
                // NinmuTitleString from task values of 300 and above.
                return "故も知らぬ武士の間";
        }
    }
    /// <summary>
    /// Returns the set of lines for a character, from three to seven strings depending on the
    /// character. All thirty named characters have a case. Each call builds a new array from its
    /// initializer, so a caller may change or keep the result without affecting later calls.
    /// Unknown values return null rather than an empty array, so callers must check before reading
    /// Length or indexing.
    /// </summary>
    public string[] CharacterWords( TypeOfCharacter type )
    {
		switch( type )
        {
			// The parentheses around each case label only group the expression; the label is still
			// the enum constant itself.
			case(TypeOfCharacter.Sayo):
				string[] SayoWords =
				{
					"復讐、か……\t",
					"僕の手は、復讐で穢れてるから",
					 "安らかに眠れる夜なんて、来ないよ",
					 "っく……"
				};
				return SayoWords;
			case(TypeOfCharacter.Imaken):
				string[] imakenWords =
				{
					"あるじさま！あそびましょー！",
					"わーい！またあえましたね！",
					"じぶんのなまえは、かんじでかけます！",
					"わっ！",
					"ふふふ！",
					"へっへーん！"	
				};
				return imakenWords;
			case(TypeOfCharacter.Midare):
				string[] MidareWords =
				{
					"んぁ…っ…くすぐったいよ",
					"僕と二人っきりになりたいの？",
					"髪が乱れてるよ？"
				};
				return MidareWords;
			case(TypeOfCharacter.Yagen):
				string[] YagenWords =
				{	
					"大将、元気にしてるか？",
					"怪我したのか？　俺に見せてみろ",
					"白衣の方が似合ってる？そりゃ本分じゃねぇな",
					"ラジオは時々聞くぜ"
				};
				return YagenWords;
			case(TypeOfCharacter.Nakigitsune):
				string[] NakiWords =
				{
					"……っん",
					"主殿！",
					"わたくしめも頑張りますゆえ",
					"こん。（※こんにちは）"	
				};
				return NakiWords;
			case(TypeOfCharacter.Horikawa):
				string[] HoriWords =
				{
					"兼さん！",
					"兼さん、どこ行っちゃったのかなぁ",
					"家事なら任せて！",
					"兼さーん！"
				};
				return HoriWords;
			case(TypeOfCharacter.Heshikiri):
				string[] HeshiWords =
				{
					"どんなことでもお申し付けください、主",
					"前の主と比べれば……",
					"確かに変な名前ですが、慣れました",
					"下僕じゃありません"
				};
				return HeshiWords;
			case(TypeOfCharacter.Mutsu):
				string[] MutsuWords =
				{
					"酒盛りといこうかのぉ！",
					"新しい世界をみせちゃる！",
					"ぜよ！！"
				};
				return MutsuWords;
			case(TypeOfCharacter.Kasen):
				string[] KasenWords =
				{
					"まずは文のやりとりから始めようか",
					"チャラい文系と一緒にしないでくれよ",
					"文系は就職が厳しい？世知辛いね",
					"理系のことはよく分からないんだ"
				};
				return KasenWords;
			case(TypeOfCharacter.Okuri):
				string[] OkuriWords =
				{
					"一人にしてくれ",
					"俺にかまうな",
					"友達？いるだけ邪魔だ",
					"俺を呼ぶな",
					"あっち行け。目障りだ"
				};
				return OkuriWords;
			case(TypeOfCharacter.Honebami):
				string[] HonebamiWords =
				{	
					"火は残酷だな",
					"……覚えてない",
					"っ……思い出せない……",
					"ほねくい、じゃなくて、ほねばみだ"
				};
				return HonebamiWords;
			case(TypeOfCharacter.Namazu):
				string[] NamazuWords =
				{	
					"昔のことなら、もう忘れたよ",
					"馬糞が全然落ちてないー",
					"今は名古屋にいるよ",
					"きらいなやつの名前はひみつー"
				};
				return NamazuWords;
			case(TypeOfCharacter.Yamato):
				string[] YamatoWords =
				{
					"もっと、愛されたかった",
					"僕から目を反らさないで",
					"沖田くんは元気かな……",
					"桜が綺麗だ"
				};
				return YamatoWords;
			case(TypeOfCharacter.Souza):
				string[] SozaWords =
				{
					"貴方も、僕が欲しいのですか？",
					"刻印を入れられるのは、好きじゃない",
					"翼をもがれた鳥は、死んでしまうのでしょうか"
				};	
				return SozaWords;
			case(TypeOfCharacter.Yamanba):
				string[] YamambaWords =
				{
					"……本物にはなれない",
					"……あんたの、一番になりたい",
					"本物を越えてやる！",
					"俺を選んでくれたのか"
				};
				return YamambaWords;
			case(TypeOfCharacter.Syokudai):
				string[] SyokusanWords =
				{
					"オーケー。準備できたよ！",
					"かっこよく決めたいなら、俺に相談してくれ",
					"この眼帯、かっこいいだろ",
					"ぴかちゅう？なんだそれは"
				};
				return SyokusanWords;
			case(TypeOfCharacter.Shishio):
				string[] ShishioWords =
				{
					"……獅子舞じゃねぇよ！",
					"ねみー",
					"祭りだ！",
					"昼寝でもすっか！"
				};
				return ShishioWords;
			case(TypeOfCharacter.Iwa):
				string[] IwaWords =
				{	
					"がはははは！",
					"この俺を止めてみろ！",
					"千本目の刀はどいつだ？"
				};
				return IwaWords;
			case(TypeOfCharacter.Kosetsu):
				string[] KoseWords =
				{
					"私の身体はどうなろうとかまいません",
					"貴方の涙を……見たくありません",
					"この穏やかな暮らしが続くよう、祈っています",
					"貴方を守れるのでしたら……",
					"ええ……低血圧なものですから……"
				};
				return KoseWords;
			case(TypeOfCharacter.Kashu):
				string[] KashuWords =
				{
					"可愛い、かな？",
					"俺のこと、捨てるの？",
					"さーみーしーいー",
					"もっとかまってよ"
				};
				return KashuWords;
			case(TypeOfCharacter.Taro):
				string[] TaroWords =
				{
					"主の手に余るのでは？",
					"現世は今日も騒がしいですね",
					"一番大きなサイズの衣をいただけますか"
				};
				return TaroWords;
			case(TypeOfCharacter.Ishikiri):
				// The fortune and weather lines are fixed strings. Nothing in this method chooses
				// among them or varies them by date.
				string[] IshikiriWords =
				{
					"何がお望みかな？",
					"参拝する時は、二拝二拍手一礼、だよ",
					"君の運勢は……大吉だな",
					"今日の運勢は……末吉だな",
					"今日の運勢は……中吉だな",
					"明日の天気は晴れだな",
					"明日の天気は雨だな"
				};
				return IshikiriWords;
			case(TypeOfCharacter.Hotaru):
				string[] HotaruWords =
				{
					"小さいけど、子どもじゃないよーだ",
					"夏になったら、蛍見にいこ？",
					"この河の蛍……絶滅してるの……？",
					"蛍、どこ？",
					"林檎飴、食べたい",
					"お祭り行こうよー！"
				};
				return HotaruWords;
			case(TypeOfCharacter.Ichigo):
				string[] IchigoWords =
				{
					"浪速のことは夢のまた夢",
					"弟たちを知りませんか？",
					"乙女ゲームに出てきそう、ですか？",
					"苺狩りにでも行きますか"
				};
				return IchigoWords;
			case(TypeOfCharacter.Tanuki):
				string[] TanukiWords =
				{
					"キィエアア！！",
					"俺の主に手を出したこと、後悔させてやる",
					"強い奴が勝つ。そのくらい単純ならいんだけどな",
					"俺を呼んだか？"
				};
				return TanukiWords;
			case(TypeOfCharacter.Tsurumaru):
				string[] TsuruWords =
				{
					"ようやく俺の出番か。ずいぶんと退屈してたんだぜ",
					"驚いた。ここで君に会うなんてな",
					"紅白揃えばめでたいだろ",
					"白い服は汚れやすいんだ",
					"つるっと。"
				};
				return TsuruWords;
			case(TypeOfCharacter.Uguisu):
				string[] UguisuWords =
				{
					"やれやれ",
					"大包平がいなくなった",
					"茶菓子もないのか"
				};
				return UguisuWords;
			case(TypeOfCharacter.Mikazuki):
				string[] MikazukiWords =
				{
					"俺みたいなじじいを呼んでどうするつもりかな？",
					"まあ、茶でも飲んでいきなさい",
					"徘徊？　いや、少し花見に出ていただけさ",
					"ははは",
					"最近物忘れが激しくてな",
					"あんまり働かせないでくれよ",
					"入浴中だ"
				};
				return MikazukiWords;
			case(TypeOfCharacter.Izumi):
				string[] IzumiWords =
				{
					"オレに惚れんなよ",
					"強さも重要だが、見た目も大事だろ？",
					"髪は毎日梳かしてもらってるからな",
					"よ！",
					"元気ねー顔すんな"
				};
				return IzumiWords;
			case(TypeOfCharacter.Kogitsune):
				string[] KogitsuneWords =
				{
					"ぬしさま、添い寝いたしましょうか",
					"油揚げはどちらに？",
					"壁ドンをして欲しい……とな？",
					"いなり寿司はどちらに？"
				};
				return KogitsuneWords;
			default:
				// Null here contrasts with the string.Empty defaults of the name and title
				// lookups, so code shared between them cannot treat the two results the same way.
				return null;
		}
    }
}

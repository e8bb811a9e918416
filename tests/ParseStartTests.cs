using System;
using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>Issue 7, the server part: rows the start and a share leave in the Parse stand-in's files.</summary>
public class ParseStartTests : IDisposable
{
	readonly string dir = Fresh.Start();

	public void Dispose()
	{
		Engine.Reset();
		Directory.Delete(dir, true);
	}

	static ParseObject[] Rows(string className) => ParseObject.GetQuery(className).FindAsync().Result.ToArray();

	static void StartGame()
	{
		Program.Start();
		Program.Command("wait 3");
		Assert.Equal("Top", Engine.loadedScene);
	}

	[Fact]
	public void ShareStoresDidTweetRowWithCharacterName()
	{
		StartGame();
		Engine.Run(() => TwitterManager.Instance.DoTweet(TypeOfCharacter.Yagen, "よろしく頼むよ", null));
		ParseObject row = Assert.Single(Rows("DidTweetClass"));
		Assert.Equal(DataCreateManager.Instance.GetCharacterName(TypeOfCharacter.Yagen), row["CharacterName"]);
		Assert.Equal("よろしく頼むよ", row["CharacterChatText"]);
		Assert.Equal(GrossPlayDataManager.Instance.CGrossPlayData.gUserID, row["UUID"]);
	}

	[Fact]
	public void SecondStartUpdatesTheSameUserDataRow()
	{
		StartGame();
		ParseObject first = Assert.Single(Rows("UserData"));
		Engine.Reset();
		StartGame();
		ParseObject second = Assert.Single(Rows("UserData"));
		Assert.Equal(first.ObjectId, second.ObjectId);
		Assert.Equal(first["UUID"], second["UUID"]);
		Assert.True(second.UpdatedAt >= first.UpdatedAt);
	}
}

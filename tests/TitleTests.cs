using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartShowsTheTitleOfTheFirstEnabledStage()
	{
		using var g = new Game();
		Assert.Equal("en", Singleton.language);
		Assert.Equal(6, Manager.stageNum);
		Assert.DoesNotContain(Manager.arrStageData, s => s.stageName == StageName.Ramen);
		Assert.Equal(GameMode.Title, Manager.vmode);
		Assert.Contains("log: Load Data!!", g.Printed);
		Assert.True(((AudioSource)Game.Find("bgmTitle").GetComponent(typeof(AudioSource))).isPlaying);
		Assert.Contains(Engine.Objects(), l => l.StartsWith("  Don.TitleAcce"));
		foreach (var line in new[] { "Button [Infomation]", "Button [Config]", "Button [wpGet1_en]", "Button [Ranking]", "Button [Twitter]", "Button [FaceBook]",
			"Box [MainTitle] <Don.txMainTitle_en>", "Box [Title_StageNo] \"STAGE 1\"", "Box [Title_StageNo] \"Ver 1.0\"", "Button [StageChangeL]", "Button [StageChangeR]",
			"Box [thumbIdx] <Don.thumbImages>", "Box [thumbIdx] <Curry.thumbImage>", "Button [Play_en]", "Button [HowTo_en]" })
			Assert.True(g.Shows(line), line);
		Assert.True(g.Shows("DrawTexture <fadeOutTexture> = alpha 0.99"));
		Engine.Wait(4);
		Assert.True(g.Shows("DrawTexture <fadeOutTexture> = alpha 0.00"));
		Assert.Equal(0, Engine.Errors);
	}
}

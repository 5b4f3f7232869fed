/*
 * Checks how texts, atlases, instruction pages and menu sprites pick a localized variant from the
 * system language and a "CountryCode" preference set before the player builds the scene. Each case
 * sets those inputs, builds and steps the player, then reads the chosen result from preferences,
 * components or the loaded level.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LocalizationTests : PlayerTest
	{
		/// <summary>
		/// With French as the language, "dismiss" comes from the CA table when that country is set
		/// and from English otherwise, "error" comes from French, and "wait" comes from English in
		/// both cases.
		/// </summary>
		[Theory]
		[InlineData("CA", "Fermer")]
		[InlineData(null, "Dismiss")]
		public void Texts_come_from_the_country_then_the_language_then_English(string country, string dismiss)
		{
			Application.systemLanguage = SystemLanguage.French;
			if (country != null)
				PlayerPrefs.SetString("CountryCode", country);
			Player.Build(Scenes.Loader);
			Player.Step();
			Assert.Equal(dismiss, PlayerPrefs.GetString("dismiss"));
			Assert.Equal("Erreur", PlayerPrefs.GetString("error"));
			Assert.Equal("Please wait...", PlayerPrefs.GetString("wait"));
			Assert.Equal("ARCameraScene", Application.loadedLevelName);
		}

		/// <summary>
		/// French also expects the English atlas, so a language with no atlas of its own still gets
		/// a replacement for the reference.
		/// </summary>
		[Theory]
		[InlineData(SystemLanguage.English, "iOceanAR_English")]
		[InlineData(SystemLanguage.French, "iOceanAR_English")]
		public void The_language_atlas_else_the_English_one_replaces_the_reference(SystemLanguage language, string replacement)
		{
			Application.systemLanguage = language;
			UIAtlas reference = null;
			Player.Build(() =>
			{
				reference = new GameObject("Atlas").AddComponent<UIAtlas>();
				new GameObject("Switch").AddComponent<AtlasSwitchController>().ReferenceAtlas = reference;
			});
			Assert.Equal(replacement, reference.replacement?.gameObject.name);
		}

		// The test pages are 1, 2 and 3 pixels wide: language and country, language, English/GB.
		[Theory]
		[InlineData(SystemLanguage.French, "FR", "Page", 1)]
		[InlineData(SystemLanguage.French, null, "Page", 2)]
		[InlineData(SystemLanguage.German, "FR", "Page", 3)]
		[InlineData(SystemLanguage.French, "FR", "Missing", 0)]
		public void Instructions_fall_back_to_the_language_then_English_GB(SystemLanguage language, string country, string page, int width)
		{
			Application.systemLanguage = language;
			if (country != null)
				PlayerPrefs.SetString("CountryCode", country);
			UITexture texture = null;
			Player.Build(() =>
			{
				texture = new GameObject(page).AddComponent<UITexture>();
				texture.gameObject.AddComponent<InstructionsLocalizer>();
			});
			Player.Step();
			// German with FR expects the English/GB page, so a country without a matching language
			// page does not pick one.
			Assert.Equal(width, texture.mainTexture == null ? 0 : texture.mainTexture.width);
		}

		[Theory]
		[InlineData("MY", "http://www.book-publisher.example/my")]
		[InlineData("FR", "http://stored.example")]
		public void Menu_buttons_take_the_language_sprite_and_the_country_site(string country, string site)
		{
			Application.systemLanguage = SystemLanguage.French;
			PlayerPrefs.SetString("CountryCode", country);
			PlayerPrefs.SetString("websiteaddress", "http://stored.example");
			Player.Build(Scenes.MainMenu);
			// Only the French Buy sprite is added to the atlas, so Try is expected to keep its
			// English sprite. MY expects a site of its own, while FR keeps the stored address.
			Find<UIAtlas>("MainAtlas").spriteList.Add(new UISpriteData { name = "Buy_French" });
			Player.Step();
			Assert.Equal("Buy_French", Find<UISprite>("Buy").spriteName);
			Assert.Equal("Try_English", Find<UISprite>("Try").spriteName);
			Assert.Equal(site, Find<MainMenu>("MainMenu").websiteAddressText);
		}
	}
}

/*
 * Checks that Arabic typed or chatted is shown shaped by ArabicReader while the raw text is kept,
 * that other text passes through unchanged, and that text boxes wrap at their line length.
 */
using UnityEngine;
using Xunit;

// Job 15: texts, Arabic shaping in text boxes and chat.
public class TextTests
{
    const string Arabic = "مرحبا";

    [Fact]
    public void ArabicTypedIntoATextBoxIsShapedInItsTextMesh()
    {
        using var play = new Play();
        play.Run("click Play", "press MultiPlayer", "click username", "type " + Arabic);
        var shown = Play.Find("username").GetComponentInChildren(typeof(TextMesh)) as TextMesh;
        Assert.Equal(new ArabicReader().ArabicToSymbolConvertor(Arabic), shown.text);
        Assert.NotEqual(Arabic, shown.text);
        // The text box keeps the letters as typed; only the TextMesh shows the shaped form.
        Assert.Equal(Arabic, Play.Find("username").GetComponent<UITextbox>()._Text);
        // A letter standing alone takes its own isolated glyph.
        play.Run("click username", "type ت");
        Assert.Equal("@", shown.text);
    }

    [Fact]
    public void TextWithoutArabicLettersIsLeftAsItIs()
    {
        Assert.Equal("Room 12: alice", global::Arabic.Parse("Room 12: alice"));
    }

    [Fact]
    public void LongTextWrapsAtTheLineLength()
    {
        using var play = new Play();
        play.Run("click Play", "press MultiPlayer", "click RWRegister", "wait 0.5", "click email");
        var box = Play.Find("email").GetComponent<UITextbox>();
        box.lineLength = 10;
        play.Run("type alpha beta gamma");
        // The 16 characters break at the first space, leaving "beta gamma", ten characters, on the
        // second line.
        Assert.Equal("alpha\nbeta gamma", ((TextMesh)box.GetComponentInChildren(typeof(TextMesh))).text);
    }

    [Fact]
    public void ArabicChatLineIsShapedLastLineFirst()
    {
        using var play = new Play();
        play.Run("click Play", "press SinglePlayer");
        // ChatNetwork is called directly with Team2, and the wait lets the chat box redraw.
        Game._Game.ChatNetwork(Team.Team2, Arabic);
        play.Run("wait 0.1");
        Assert.Contains("ChatBox/Text:  " + new ArabicReader().ArabicToSymbolConvertor(Arabic) + " / ", play.Screen());
    }
}

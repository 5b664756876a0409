/*
 * Runs the FailPunch mod's script mods through the stub loader on text tokens, checking that a
 * _punched call follows the fishing-cancel else branch in the player script, while another path or
 * a broken token sequence stays unchanged.
 */
using GDWeave;
using Xunit;

public class ModTest {
    [Fact]
    public void PunchesAfterFailedCast() {
        var loader = new Loader();
        loader.Load(typeof(FailPunch.Mod).Assembly);
        var player = "res://Scenes/Entities/Player/player.gdc";
        var cancel = "CfElse Colon Newline _enter_state ParenthesisOpen STATES Period FISHING_CANCEL ParenthesisClose ";

        Assert.Equal(cancel + "Newline:2 _punched ParenthesisOpen animation_data BracketOpen \"bobber_position\" BracketClose Comma 1 ParenthesisClose Newline", loader.Run(player, cancel + "Newline"));
        Assert.Equal(cancel + "Newline", loader.Run("res://other.gdc", cancel + "Newline"));
        Assert.Equal(cancel + "Colon Newline", loader.Run(player, cancel + "Colon Newline"));
    }
}

/*
 * Builds the play preview straight from level JSON and drives it with host commands. The tests
 * check where each node kind lands and that drawing a line wakes the waiting pieces once. They
 * also check how fans, antigravity zones, pitfalls, the border and the character's target act on
 * the ball and the line. Preview creates EditPreview on a new Canvas with the text, single quotes
 * turned into double, and runs one frame so the scene is built before the test reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PreviewTests : Scene
{
    /// <summary>A hand-written level with every kind, an unknown node and three solid variants.</summary>
    const string Level = @"{'root':[
        {'name':'Edit_Ball','icon':'icon_ball_01','linepos':'0|300','size':'80|80'},
        {'name':'Edit_Pig','pos':'200|-400','rotate':'0'},
        {'name':'Edit_FallCoin','pos':'-200|400','rotate':'90','num':'3'},
        {'name':'Edit_AirFan','area':'400|120','pos':'-300|0','rotate':'90'},
        {'name':'Edit_Antigravity','size':'200|300','pos':'300|0','rotate':'0'},
        {'name':'Edit_Spine','path':'1','target_pos':'0|-300','target_rot':'30','linepos':'0|-500'},
        {'name':'Edit_Tips','linepos':'5|6','loop':0,'vec':'-100|-100|100|-100|'},
        {'name':'Edit_TipsArc','texture':'curvebig','linepos':'1|2','size':'30|40','rotate':'15'},
        {'name':'Edit_TipsPen','prefab_name':'pen_01'},
        {'name':'Edit_TipsText','pos':'-85|210','prefab_name':'text_01'},
        {'name':'Edit_Fix10','pos':'50|60','rotate':'45'},
        {'name':'Edit_Fix03','pos':'70|80','rotate':'0'},
        {'name':'Edit_SolidObj','functiontype':'1','pos':'0|-200','size':'300|40','rotate':'10'},
        {'name':'Edit_SolidObj','functiontype':'5','pos':'0|-600','size':'500|40','rotate':'0'},
        {'name':'Edit_SolidObj','functiontype':'0','pos':'9|9','size':'20|20','rotate':'0'},
        {'name':'Edit_Line','pos':'0|100','rotate':'0','vec':'0|0|100|0|','width':'10','loop':'0'},
        {'name':'Edit_Trajectory','pos':'0|150','rotate':'0','vec':'0|0|100|0|','width':'10','loop':'0'},
        {'name':'Edit_Portal','texture':'portal','linepos01':'-10|0','linepos02':'10|0','rotate01':'0','rotate02':'90'},
        {'name':'Edit_Prefab','prefab_name':'tree','pos':'3|4','rot':'20'},
        {'name':'Edit_MountPoint','pos':'11|12'},
        {'name':'Edit_NoDraw','size':'50|60','pos':'13|14','rotate':'30'},
        {'name':'Edit_Unknown','pos':'1|1'}]}";

    EditPreview Preview(string json = Level, bool isSave = false)
    {
        var preview = PanelManager.Create<EditPreview>("UI/Prefab/Edit/EditPreview", new GameObject("Canvas"), p =>
        {
            p.json = json.Replace('\'', '"');
            p.IsSave = isSave;
        });
        Engine.RunFrame();
        return preview;
    }

    static T Find<T>(string path) => Host.Find(path).GetComponent<T>();
    static RectTransform Rect(string path) => Find<RectTransform>(path);
    static Vector2 Velocity(string path) => Find<Rigidbody2D>(path).velocity;
    static List<string> Children(string path)
    {
        var t = Host.Find(path).transform;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToList();
    }
    /// <summary>
    /// The drag goes from (0,0) through (7.5,10) to (7.5,17.5), segments of 12.5 and 7.5, so the
    /// shown length is 12.5 and then 20.
    /// </summary>
    const string Draw = "drag DrawLinePanel(Clone) 0 0 7.5 10 7.5 17.5";

    [Fact]
    public void PreviewBuildsEveryNodeInItsPlace()
    {
        Preview();
        Do("show EditPreview(Clone)");
        // The pig's wrapper stays at 0,0 and only its ObjIcon takes the node's pos.
        Assert.Matches(@"Object_Pig\(Clone\) pos=0,0\s+ObjIcon pos=200,-400\s", Output.ToString());
        Assert.Equal(new Vector2(0, 300), Rect("Icon_ball").anchoredPosition);
        Assert.Equal(new Vector2(80, 80), Rect("Icon_ball").sizeDelta);
        Assert.Equal(90, Rect("Object_FallCoin(Clone)/ObjIcon").localEulerAngles.z, 3);
        Assert.Equal(45, Rect("Object_Fix10(Clone)/ObjIcon").localEulerAngles.z, 3);
        Assert.Equal(new Vector2(70, 80), Rect("Object_Fix03(Clone)/ObjIcon").anchoredPosition);
        // functiontype 1 builds Object_Solid_Gravity, whose collider takes the node's 300 by 40
        // size.
        Assert.Equal(new Vector2(300, 40), Find<BoxCollider2D>("Object_Solid_Gravity(Clone)/ObjIcon").size);
        Assert.Equal(new Vector2(11, 12), Rect("Object_MountPoint(Clone)/ObjIcon").anchoredPosition);
        Assert.Equal(new Vector2(50, 60), Rect("Object_NoDraw(Clone)/ObjIcon").sizeDelta);

        var spine = Find<ObjectSpine>("An_Spine/Object_Spine(Clone)");
        // The spine's linepos 0|-500 becomes mGadian's local position, and the target takes
        // target_pos and the 30 degree target_rot.
        Assert.Equal(new Vector3(0, -500, 0), spine.mGadian.transform.localPosition);
        Assert.Equal(new Vector2(0, -300), Rect("sp_target").anchoredPosition);
        Assert.Equal(30, Rect("sp_target").localEulerAngles.z, 3);

        // The four tips kinds are built under EditTips in node order.
        Assert.Equal(new[] { "Object_Tips(Clone)", "Object_TipsArc(Clone)", "Object_TipsPen(Clone)", "Object_TipsText(Clone)" }, Children("EditTips"));
        Assert.Equal(new Vector2(5, 6), Rect("Object_Tips(Clone)/ObjIcon").anchoredPosition);
        // The icon sits at linepos 5,6 while the line keeps the vec pairs as given, so position 1
        // is the second pair, 100|-100.
        Assert.Equal(new Vector3(100, -100, 0), Find<LineRenderer>("Object_Tips(Clone)/ObjIcon").GetPosition(1));
        Assert.Equal("curvebig", Find<Image>("Object_TipsArc(Clone)/ObjIcon").sprite.name);
        Assert.Equal(new Vector2(30, 40), Rect("Object_TipsArc(Clone)/ObjIcon").sizeDelta);
        Assert.Equal("pen_01", Find<Animator>("pen_01(Clone)").currentState);
        Assert.Equal(new Vector2(-85, 210), Rect("text_01(Clone)/@1105").anchoredPosition);

        Assert.Equal(90, Rect("Portal_02").localEulerAngles.z, 3);
        Assert.Equal("portal", Find<RawImage>("Portal_01").texture.name);
        Assert.Equal(20, Rect("P_tree(Clone)").localEulerAngles.z, 3);
        Assert.Equal(new Vector3(3, 4, 0), Rect("P_tree(Clone)").localPosition);
        // The two-point line gets a single cc2d child, and the two-point trajectory a four-point
        // polygon collider.
        Assert.Equal(new[] { "cc2d" }, Children("Object_Line(Clone)/ObjIcon"));
        Assert.Equal(4, Find<PolygonCollider2D>("Object_Trajectory(Clone)/ObjIcon").points.Length);

        // Unknown names are skipped; the antigravity zone goes first; functiontype picks the variant.
        var names = Children("EditParent");
        Assert.Equal("Object_Antigravity(Clone)", names[0]);
        // 22 nodes, less the unknown one, the four tips under EditTips and the spine under
        // An_Spine, leave 16; functiontype 5 gives the pitfall and 0 the plain solid.
        Assert.Equal(16, names.Count);
        Assert.Contains("Object_Solid_Pitfall(Clone)", names);
        Assert.Contains("Object_Solid(Clone)", names);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void SavePreviewHidesTipsLengthAndEndButton()
    {
        // With IsSave the tips container, the length text and the end button are switched off.
        Preview(isSave: true);
        Assert.False(Host.Find("EditTips").activeSelf);
        Assert.False(Host.Find("Tx_Length").activeSelf);
        Assert.False(Host.Find("Btn_EndPreview").activeSelf);
        // Object_Tips stays active in itself, its parent EditTips being the one switched off.
        Assert.True(Host.Find("Object_Tips(Clone)").activeSelf);
        Assert.True(Host.Find("Object_Pig(Clone)").activeInHierarchy);
    }

    [Fact]
    public void DrawingOneLineStartsTheWaitingPiecesOnce()
    {
        Preview();
        var tool = Find<DrawLineTool>("DrawLinePanel(Clone)");
        var shown = new List<string>();
        var drawIn = tool.EventDrawIn;
        // The tool's handler is wrapped so the length text is recorded after each call the tool
        // makes.
        tool.EventDrawIn = f => { drawIn(f); shown.Add(Find<Text>("Tx_Length").text); };
        // No piece has a Rigidbody2D before a line is drawn.
        Assert.Null(Find<Rigidbody2D>("Icon_ball"));
        Assert.Null(Find<Rigidbody2D>("Object_Pig(Clone)/ObjIcon"));

        Do(Draw);
        Assert.Equal(new[] { "12.5", "20" }, shown);
        // The three drawn points give two cc2d segment children plus DrawStart under the line,
        // which is tagged as a Line collider and gets its own body.
        Assert.Equal(new[] { "cc2d", "cc2d", "DrawStart" }, Children("DrawLinePanel(Clone)/Line"));
        Assert.Equal(ColliderMessage.ColliderType.Line, Find<ColliderMessage>("DrawLinePanel(Clone)/Line").mColliderType);
        Assert.NotNull(Find<Rigidbody2D>("DrawLinePanel(Clone)/Line"));
        Assert.Equal(103, Find<PolygonCollider2D>("DrawStart").points.Length);
        // Drawing adds bodies to the ball, the pig, Fix10, the plain solid, the line and the
        // trajectory, but not to Fix03; FallCoin's num 3 makes three coins.
        foreach (var piece in new[] { "Icon_ball", "Object_Pig(Clone)/ObjIcon", "Object_Fix10(Clone)/ObjIcon", "Object_Solid(Clone)/ObjIcon",
            "Object_Line(Clone)/ObjIcon", "Object_Trajectory(Clone)/ObjIcon" })
            Assert.NotNull(Find<Rigidbody2D>(piece));
        Assert.Null(Find<Rigidbody2D>("Object_Fix03(Clone)/ObjIcon"));
        Assert.Equal(3, Children("EditParent").Count(n => n == "Object_Coin(Clone)"));

        // A second drag changes nothing: no length is recorded, the line keeps three points and no
        // further coins appear.
        Do("drag DrawLinePanel(Clone) 0 0 100 0 100 100");
        Assert.Equal(2, shown.Count);
        Assert.Equal(3, Find<LineRenderer>("DrawLinePanel(Clone)/Line").positionCount);
        Assert.Equal(3, Children("EditParent").Count(n => n == "Object_Coin(Clone)"));
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void CoinCountReachesThePigWhicheverIsBuiltFirstAndCoinsDrop()
    {
        // Tx_Coin shows the coin node's num, 2, whether the pig node comes before the coin node or
        // after it.
        foreach (var order in new[] { "pig,coin", "coin,pig" })
        {
            Engine.Reset();
            var nodes = order.Split(',').Select(n => n == "pig" ? "{'name':'Edit_Pig','pos':'0|0','rotate':'0'}"
                : "{'name':'Edit_FallCoin','pos':'-200|400','rotate':'90','num':'2'}");
            Preview("{'root':[" + string.Join(",", nodes) + "]}");
            Assert.Equal("2", Find<Text>("Tx_Coin").text);
        }
        // The scene left from the second round has no coins until a line is drawn.
        Assert.DoesNotContain("Object_Coin(Clone)", Children("EditParent"));

        Do(Draw);
        var coins = Host.Find("EditParent").transform;
        Assert.Equal(new[] { "Object_Coin(Clone)", "Object_Coin(Clone)" }, Children("EditParent").Take(2));
        for (int i = 0; i < 2; i++)
        {
            var icon = coins.GetChild(i).Find("icon");
            // Turned 90 degrees, the piece's down axis is +x and its right axis +y.
            Assert.Equal(new Vector3(-100, 400, 0), icon.localPosition);
            Assert.Equal(10, icon.GetComponent<Rigidbody2D>().velocity.x, 3);
            Assert.Equal(0.5f, System.Math.Abs(icon.GetComponent<Rigidbody2D>().velocity.y), 3);
        }
    }

    [Fact]
    public void FanPushesAlongItsTurnedRightAxisAndAntigravityFlipsGravity()
    {
        Preview();
        // The fan's area is triggered on the ball, the gravity solid and one segment of the drawn
        // line.
        Do(Draw,
            "trigger stay area Icon_ball",
            "trigger stay area Object_Solid_Gravity(Clone)/ObjIcon",
            "trigger stay area DrawLinePanel(Clone)/cc2d#2");
        // Each stay pushes the ball and the gravity solid by 0.4 along +y and the line's body by
        // 0.02; a second stay brings the ball to 0.8.
        Assert.Equal(new Vector2(0, 0.4f), Velocity("Icon_ball"));
        Assert.Equal(new Vector2(0, 0.4f), Velocity("Object_Solid_Gravity(Clone)/ObjIcon"));
        Assert.Equal(new Vector2(0, 0.02f), Velocity("DrawLinePanel(Clone)/Line"));
        Do("trigger stay area Icon_ball");
        Assert.Equal(new Vector2(0, 0.8f), Velocity("Icon_ball"));

        // Entering the zone sets gravityScale to -1 on the ball and, through DrawStart, on the
        // line; leaving puts the ball back to 1.
        Do("trigger enter Object_Antigravity(Clone)/ObjIcon Icon_ball", "trigger enter Object_Antigravity(Clone)/ObjIcon DrawStart");
        Assert.Equal(-1, Find<Rigidbody2D>("Icon_ball").gravityScale);
        Assert.Equal(-1, Find<Rigidbody2D>("DrawLinePanel(Clone)/Line").gravityScale);
        Do("trigger exit Object_Antigravity(Clone)/ObjIcon Icon_ball");
        Assert.Equal(1, Find<Rigidbody2D>("Icon_ball").gravityScale);

        // The zone's texture scrolls 0.3 of its width a second.
        float x = Find<RawImage>("sp_moveuv").uvRect.x;
        Do("wait 1");
        Assert.Equal(x + 0.3f, Find<RawImage>("sp_moveuv").uvRect.x, 3);
    }

    [Fact]
    public void BallDiesOnceOnTheBorderOrAPitfall()
    {
        // The border and the pitfall are hit in both orders; the engine is reset and the output
        // cleared each round so that each round counts only its own deaths.
        foreach (var hits in new[] { new[] { "trigger enter Icon_ball DieBorder", "collide Icon_ball Object_Solid_Pitfall(Clone)/ObjIcon" },
            new[] { "collide Icon_ball Object_Solid_Pitfall(Clone)/ObjIcon", "trigger enter Icon_ball DieBorder" } })
        {
            Engine.Reset();
            Output.GetStringBuilder().Clear();
            Preview();
            var ball = Find<ObjectBall>("Object_Ball(Clone)");
            int died = 0;
            ball.Event_BallDie = b => died++;
            // Hitting the gravity solid does not kill the ball.
            Do(Draw, "collide Icon_ball Object_Solid_Gravity(Clone)/ObjIcon");
            Assert.Equal(0, died);
            Do(hits);
            // The second deadly hit adds nothing: one death, one crash sound, the ball's image
            // off, the defeat effect on and no victory.
            Assert.Equal(1, died);
            Assert.Single(Regex.Matches(Output.ToString(), "play crash"));
            Assert.False(Find<Image>("Icon_ball").enabled);
            Assert.True(Host.Find("Effect_Defeated").activeSelf);
            Assert.False(Host.Find("Effect_Victory").activeSelf);
        }
    }

    [Fact]
    public void BallOnTheCharactersTargetWins()
    {
        Preview();
        // show Icon_ball prints the ball's state, so the switch to sprite icon_ball_02 can be read
        // from the output.
        Do(Draw, "collide Icon_ball sp_target", "show Icon_ball");
        Assert.True(Host.Find("Effect_Victory").activeSelf);
        Assert.Contains("sprite=icon_ball_02 ", Output.ToString());
        // The spine's character plays win, and no crash sound is played.
        Assert.Equal("win", Find<ObjectSpine>("Object_Spine(Clone)").mGadian.GetComponent<Animator>().currentState);
        Assert.DoesNotContain("play crash", Output.ToString());
    }

    [Fact]
    public void EndButtonRaisesEventEndPreviwe()
    {
        var preview = Preview();
        int ended = 0;
        preview.EventEndPreviwe = () => ended++;
        // One click on the end button raises EventEndPreviwe once.
        Do("click Btn_EndPreview");
        Assert.Equal(1, ended);
    }
}

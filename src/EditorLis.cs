/*
 * A property panel shared by map-editor objects: it shows the controls that fit EditorTypr and
 * turns button clicks, slider moves and typed numbers into events that the owning object
 * subscribes to. Values flow out through the ED_ delegates. Values flow in through
 * ChangeInput01/02, SetDirection01 and the UpdateLabel methods, which write placeholders or toggle
 * icons without raising events. The owner must set EditorTypr before SuperOnStart runs, because
 * that is where the controls are shown or hidden and where listeners are attached.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DG.Tweening;
using UnityEngine.EventSystems;

public class EditorLis : EffectWidget
{
    public ED_Void_F ED_ChangeRectObj_01;
    public ED_Void_F ED_ChangeRectObj_02;
    public ED_Void_I ED_SetDirection_01;
    public ED_Void_F ED_ChangeLineWidth;
    public ED_Void ED_Centered;
    public ED_Void ED_Mirroring;
    public ED_Void_I ED_ChangeDirection;
    public ED_Void_F ED_ChangedSpeed;
    public ED_Void_F ED_ChangeTime;


    /// <summary>
    /// Read once in SuperOnStart to pick which controls show; changing it later does not change the
    /// layout.
    /// </summary>
    public EditMapEditor.TagerType EditorTypr;

    private Button Btn_Centered;
    private Button Btn_Mirroring;

    //设置角度01
    private InputField Input_Angle_01;
    //设置角度02
    private InputField Input_Angle_02;
    private Button Btn_SetDirection_01;
    private Slider Slider_LineWidth;
    private InputField Input_SetRotate_Direction;
    private InputField Input_SetRotate_Time;
    private InputField Input_SetMove_Speed;

    public string EditorName = string.Empty;

    /// <summary>
    /// Current state of the direction toggle: -1, 1, or 0 until SetDirection01 or a click sets it.
    /// </summary>
    private int ValueDirection_01 = 0;

    /// <summary>
    /// Rows of the panel, which SuperOnStart shows or hides as a whole.
    /// </summary>
    private RectTransform DestroyLine;
    private RectTransform Copy;
    private RectTransform Centered;
    private RectTransform Mirroring;
    private RectTransform SetAngle_01;
    private RectTransform SetAngle_02;
    private RectTransform LineWidth;
    private RectTransform SetRotate;
    private RectTransform SetMove;

    protected override  void SuperOnAwake()
    {
        DestroyLine = WJUtils.FindComponent<RectTransform>(gameObject, "DestroyLine");
        Copy = WJUtils.FindComponent<RectTransform>(gameObject, "Copy");
        Centered = WJUtils.FindComponent<RectTransform>(gameObject, "Centered");
        Mirroring = WJUtils.FindComponent<RectTransform>(gameObject, "Mirroring");
        SetAngle_01 = WJUtils.FindComponent<RectTransform>(gameObject, "SetAngle_01");
        SetAngle_02 = WJUtils.FindComponent<RectTransform>(gameObject, "SetAngle_02");
        LineWidth = WJUtils.FindComponent<RectTransform>(gameObject, "LineWidth");
        SetRotate = WJUtils.FindComponent<RectTransform>(gameObject, "SetRotate");
        SetMove = WJUtils.FindComponent<RectTransform>(gameObject, "SetMove");

        // The Centered and Mirroring objects are found again as Buttons, and LineWidth below as a
        // Slider, so the same object serves as both row and control.
        Btn_Centered = WJUtils.FindComponent<Button>(gameObject, "Centered");
        Btn_Mirroring = WJUtils.FindComponent<Button>(gameObject, "Mirroring");

        Input_Angle_01 = WJUtils.FindComponent<InputField>(gameObject, "Input_Angle_01");
        Input_Angle_02 = WJUtils.FindComponent<InputField>(gameObject, "Input_Angle_02");
        Btn_SetDirection_01 = WJUtils.FindComponent<Button>(gameObject, "SetDirection_01");
        Slider_LineWidth = WJUtils.FindComponent<Slider>(gameObject,"LineWidth");

        Input_SetRotate_Direction = WJUtils.FindComponent<InputField>(gameObject, "Rotate_direction");
        Input_SetRotate_Time = WJUtils.FindComponent<InputField>(gameObject, "Rotate_time");
        Input_SetMove_Speed = WJUtils.FindComponent<InputField>(gameObject, "Move_speed");
    }

    protected override void SuperOnStart()
    {
        // Optional rows start hidden; the switch below turns back on only those the type needs,
        // and any type not listed keeps this default layout.
        SetAngle_01.gameObject.SetActive(false);
        SetAngle_02.gameObject.SetActive(false);
        Btn_SetDirection_01.gameObject.SetActive(false);
        LineWidth.gameObject.SetActive(false);

        // The rotate and move rows stay only for SolidObj; every other type loses them here.
        if (EditorTypr != EditMapEditor.TagerType.SolidObj)
        {
            SetRotate.gameObject.SetActive(false);
            SetMove.gameObject.SetActive(false);
        }

        switch (EditorTypr)
        {
            case EditMapEditor.TagerType.Fix:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.FallCoin:
                DestroyLine.gameObject.SetActive(false);
                Copy.gameObject.SetActive(false);
                SetAngle_01.gameObject.SetActive(true);
                SetAngle_02.gameObject.SetActive(true);
                // Besides its two angle rows, FallCoin drops the DestroyLine and Copy rows and
                // calls Common.SetString on the panel with two keys.
                Common.SetString(this.gameObject, "@1086",  "@1096");
                break;
            case EditMapEditor.TagerType.Pig:
                DestroyLine.gameObject.SetActive(false);
                Copy.gameObject.SetActive(false);
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Trajectory:
                SetAngle_01.gameObject.SetActive(true);
                LineWidth.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.SolidObj:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.NoDraw:
                SetAngle_01.gameObject.SetActive(true);
                break;
            // Tips gets no angle row and also hides the centre and mirror buttons.
            case EditMapEditor.TagerType.Tips:
                Btn_Centered.gameObject.SetActive(false);
                Btn_Mirroring.gameObject.SetActive(false);
                break;
            case EditMapEditor.TagerType.TipsArc:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Portal:
                SetAngle_01.gameObject.SetActive(true);
                SetAngle_02.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.AirFan:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Rocket:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Conveyor:
                SetAngle_01.gameObject.SetActive(true);
                SetAngle_02.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Antigravity:
                SetAngle_01.gameObject.SetActive(true);
                break;
            case EditMapEditor.TagerType.Rubber:
                SetAngle_01.gameObject.SetActive(true);
                break;
        }

        // Listeners are added to every control, hidden or not; the delegates are checked for null
        // only when a control fires.
        Btn_Centered.onClick.AddListener(OnClickCentered);
        Btn_Mirroring.onClick.AddListener(OnClickMirroring);
        Input_Angle_01.onValueChanged.AddListener(OnValueChanged01);
        Input_Angle_01.onEndEdit.AddListener(OnEndEdit01);
        Input_Angle_02.onValueChanged.AddListener(OnValueChanged02);
        Input_Angle_02.onEndEdit.AddListener(OnEndEdit02);
        Btn_SetDirection_01.onClick.AddListener(OnClickDirection01);
        Slider_LineWidth.onValueChanged.AddListener(OnClicLineWidth);

        Input_SetRotate_Direction.onValueChanged.AddListener(OnDirectionChanged);
        Input_SetRotate_Time.onValueChanged.AddListener(OnTimeChanged);
        Input_SetMove_Speed.onValueChanged.AddListener(OnSpeedChanged);
    }

    /// <summary>
    /// Uses int.TryParse, so partial or decimal text such as "-" or "1.5" raises nothing, while
    /// "-1" raises ED_ChangeDirection(-1).
    /// </summary>
    private void OnDirectionChanged(string arg0)
    {
        int result = 0;
        var success = int.TryParse(arg0, out result);
        if (success && ED_ChangeDirection != null)
        {
            ED_ChangeDirection(result);
        }
    }

    /// <summary>
    /// Clears the typed text and moves it into the placeholder, so the field shows the last value
    /// as a hint and the next edit starts empty; ForceLabelUpdate refreshes the label at once.
    /// </summary>
    private void OnEndEditDirection(string arg0)
    {
        Input_SetRotate_Direction.text = string.Empty;
        Input_SetRotate_Direction.ForceLabelUpdate();
        UpdateLabelDirection(arg0);
    }

    /// <summary>
    /// Lets the owner show a stored value without raising an event, since it writes only the
    /// placeholder.
    /// </summary>
    public void UpdateLabelDirection(string input)
    {
        WJUtils.FindComponent<Text>(Input_SetRotate_Direction.gameObject, "Placeholder").text = input + string.Empty;
    }

    /// <summary>
    /// Same pattern with float.TryParse: an empty field or a lone "-" raises nothing.
    /// </summary>
    private void OnTimeChanged(string arg0)
    {
        float result = 0f;
        var success = float.TryParse(arg0, out result);
        if (success && ED_ChangeTime != null)
        {
            ED_ChangeTime(result);
        }
    }

    private void OnEndEditTime(string arg0)
    {
        Input_SetRotate_Time.text = string.Empty;
        Input_SetRotate_Time.ForceLabelUpdate();
        UpdateLabelTime(arg0);
    }

    public void UpdateLabelTime(string input)
    {
        WJUtils.FindComponent<Text>(Input_SetRotate_Time.gameObject, "Placeholder").text = input + string.Empty;
    }

    private void OnSpeedChanged(string arg0)
    {
        float result = 0f;
        var success = float.TryParse(arg0, out result);
        if (success && ED_ChangedSpeed != null)
        {
            ED_ChangedSpeed(result);
        }
    }

    private void OnEndEditSpeed(string arg0)
    {
        Input_SetMove_Speed.text = string.Empty;
        Input_SetMove_Speed.ForceLabelUpdate();
        UpdateLabelSpeed(arg0);
    }

    public void UpdateLabelSpeed(string input)
    {
        WJUtils.FindComponent<Text>(Input_SetMove_Speed.gameObject, "Placeholder").text = input + string.Empty;
    }

    /// <summary>
    /// Fires on each keystroke that yields a number, so typing 45 sends 4 and then 45 to
    /// ED_ChangeRectObj_01.
    /// </summary>
    private void OnValueChanged01(string arg0)
    {
        float result = 0;
        var success = float.TryParse(arg0, out result);
        if (success && ED_ChangeRectObj_01 != null)
        {
            ED_ChangeRectObj_01(result);
        }
    }

    /// <summary>
    /// The float becomes text through string concatenation, so 45.5 shows as "45.5"; the typed text
    /// is left alone.
    /// </summary>
    public void ChangeInput01(float input)
    {
        WJUtils.FindComponent<Text>(Input_Angle_01.gameObject, "Placeholder").text = input + string.Empty;
    }

    private void OnEndEdit01(string arg0)
    {
        Input_Angle_01.text = string.Empty;
        Input_Angle_01.ForceLabelUpdate();
        WJUtils.FindComponent<Text>(Input_Angle_01.gameObject, "Placeholder").text = arg0 + string.Empty;
    }

    /// <summary>
    /// Same flow as OnValueChanged01, but for the second angle and ED_ChangeRectObj_02.
    /// </summary>
    private void OnValueChanged02(string arg0)
    {
        float result = 0;
        var success = float.TryParse(arg0, out result);
        if (success && ED_ChangeRectObj_02 != null)
        {
            ED_ChangeRectObj_02(result);
        }
    }

    public void ChangeInput02(float input)
    {
        WJUtils.FindComponent<Text>(Input_Angle_02.gameObject, "Placeholder").text = input + string.Empty;
    }

    private void OnEndEdit02(string arg0)
    {
        Input_Angle_02.text = string.Empty;
        Input_Angle_02.ForceLabelUpdate();
        WJUtils.FindComponent<Text>(Input_Angle_02.gameObject, "Placeholder").text = arg0 + string.Empty;
    }

    /// <summary>
    /// Shows child "false" for -1 and child "true" for 1; any other value hides both. The value is
    /// stored only when the button was found, so without it ValueDirection_01 stays as it was.
    /// </summary>
    public void SetDirection01(int direction)
    {
        if (Btn_SetDirection_01 != null)
        {
            WJUtils.FindComponent<RectTransform>(Btn_SetDirection_01.gameObject, "false").gameObject.SetActive(direction == -1);
            WJUtils.FindComponent<RectTransform>(Btn_SetDirection_01.gameObject, "true").gameObject.SetActive(direction == 1);
            ValueDirection_01 = direction;
        }
    }

    /// <summary>
    /// Flips between -1 and 1: from the starting 0 the first click gives -1, then 1, -1 and so on,
    /// and each new value is sent through ED_SetDirection_01.
    /// </summary>
    private void OnClickDirection01()
    {
        if (ValueDirection_01 == -1)
        {
            SetDirection01(1);
        }
        else
        {
            SetDirection01(-1);
        }
        ED_SetDirection_01(ValueDirection_01);
    }

    /// <summary>
    /// Centre, mirror and line-width events go out only when something is subscribed; the panel
    /// itself changes nothing.
    /// </summary>
    private void OnClickCentered()
    {
        if (ED_Centered != null)
        {
            ED_Centered();
        }
    }

    private void OnClickMirroring()
    {
        if (ED_Mirroring != null)
        {
            ED_Mirroring();
        }
    }

    /// <summary>
    /// Passes the slider's raw value on; its range comes from the Slider component.
    /// </summary>
    private void OnClicLineWidth(float arg0)
    {
        if (ED_ChangeLineWidth != null)
        {
            ED_ChangeLineWidth(arg0);
        }
    }
}

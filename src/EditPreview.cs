/*
 * Rebuilds a saved level inside the preview panel and runs a draw-then-simulate flow. On start it
 * parses the json description and creates one prefab object per node. Tips, the spine and
 * everything else go under separate containers. It also collects the start methods of objects
 * whose behaviour must wait until the player finishes drawing. The draw-line tool created on awake
 * reports each stroke's length, which is added to the length label, and then signals the end of
 * drawing, at which point every collected start method runs once. Coin totals reported by
 * falling-coin objects reach the pig whichever of the two is built first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Kit;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class EditPreview : EffectWidget {
    /// <summary>
    /// Level description text, read once when the widget starts, so it must be assigned before
    /// then; left empty, no level objects are built.
    /// </summary>
    public string json = string.Empty;

    #region 变量
    /// <summary>
    /// Raised when the end-preview button is clicked; a click does nothing if no handler is
    /// attached.
    /// </summary>
    public ED_Void EventEndPreviwe;

    /// <summary>
    /// When true, the end button, the length label and the whole tips container are hidden at
    /// start, so tip objects built from the description stay invisible. It must be set before start
    /// to take effect.
    /// </summary>
    public bool IsSave;
    #endregion

    #region 组件
    /// <summary>
    /// 结束预览按钮
    /// </summary>
    private Button Btn_EndPreview;

    /// <summary>
    /// Shows the running total of drawn line length.
    /// </summary>
    private Text Tx_Length;

    /// <summary>
    /// Container for most rebuilt level objects; tips and the spine use their own containers.
    /// </summary>
    private RectTransform uEditParent;

    /// <summary>
    /// Container for tip objects; its visibility follows IsSave.
    /// </summary>
    private RectTransform uEditTips;
    /// <summary>
    /// Container that holds the spine object.
    /// </summary>
    private RectTransform uEditSpine;
    private RectTransform P_DrawLine;
    private DrawLineTool sDrawLineTool;

    /// <summary>
    /// Last coin total passed to SetTotalCoin; zero until a falling-coin object reports one.
    /// </summary>
    private int TotalCoin;
    /// <summary>
    /// Pig built from the description, kept so later coin totals can reach it; stays null if the
    /// level has no pig.
    /// </summary>
    private ObjectPig pig;

    /// <summary>
    /// 球体对象
    /// </summary>
    private ObjectBall sObjectBall;
    private ObjectSpine sObjectSpine;
    #endregion

    /// <summary>
    /// Start methods of objects that must stay idle until drawing ends. The list is filled while
    /// the level is built and emptied by EventDrawLineOver.
    /// </summary>
    private List<ED_Void> mLis_RigidbodyCallback = new List<ED_Void>();

    /// <summary>
    /// Sum of every stroke length reported by the draw tool since the widget was created.
    /// </summary>
    private float DrawAllLength;

    protected override void SuperOnAwake()
    {
        base.SuperOnAwake();

        uEditParent = WJUtils.FindComponent<RectTransform>(gameObject, "EditParent");

        uEditTips = WJUtils.FindComponent<RectTransform>(gameObject, "EditTips");
        uEditSpine = WJUtils.FindComponent<RectTransform>(gameObject, "An_Spine");

        Btn_EndPreview = WJUtils.FindComponent<Button>(gameObject, "Btn_EndPreview");
        Tx_Length = WJUtils.FindComponent<Text>(gameObject, "Tx_Length");
        P_DrawLine = WJUtils.FindComponent<RectTransform>(gameObject, "P_DrawLine");

        // The draw tool is created under P_DrawLine. Its end-of-drawing and per-stroke events are
        // wired here so the level objects and the length label respond to the player's drawing.
        sDrawLineTool = PanelManager.Create<DrawLineTool>("UI/Prefab/DrawLinePanel", P_DrawLine.gameObject, panel
          =>
        {
            panel.EventDrawLineOver = EventDrawLineOver;
            panel.EventDrawIn = EventDrawIn;
        });

        Btn_EndPreview.onClick.AddListener(()
          =>
        {
            if (EventEndPreviwe != null)
                EventEndPreviwe();
        });
    }

    protected override void SuperOnStart()
    {
        base.SuperOnStart();
        // Visibility is set before the objects are built, so tip objects created later inherit the
        // hidden or shown state of their container.
        Btn_EndPreview.gameObject.SetActive(!IsSave);
        Tx_Length.gameObject.SetActive(!IsSave);
        uEditTips.gameObject.SetActive(!IsSave);
        InitOject();
    }

    private void InitOject()
    {
        // An empty description skips building entirely. Otherwise the text must hold a "root"
        // array whose nodes each carry a "name".
        if (json != string.Empty)
        {
            JsonData jsonObject = JsonMapper.ToObject(json);

            // Each node is passed whole to the object it creates through Json_LineData, so every
            // object reads its own placement and settings from its node.
            foreach (JsonData node in jsonObject["root"])
            {
                // The node name picks the prefab and its container; names not listed here are
                // skipped without error.
                switch (node["name"].ToString())
                {
                    case "Edit_Fix01":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix01", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;

                    case "Edit_Fix02":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix02", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;

                    case "Edit_Fix03":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix03", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;

                    case "Edit_Fix04":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix04", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;

                    case "Edit_Fix05":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix05", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;

                    case "Edit_Fix06":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix06", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix07":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix07", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix08":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix08", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix09":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix09", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix10":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix10", uEditParent.gameObject, panel
                          =>
                        {
                            // Fix10, Fix11, Fix12 and Fix19 to Fix21 register OpenRigidbody, so it
                            // is called only when drawing ends; the other fixed pieces never
                            // register.
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix11":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix11", uEditParent.gameObject, panel
                          =>
                        {
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix12":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix12", uEditParent.gameObject, panel
                          =>
                        {
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix13":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix13", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix14":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix14", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix15":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix15", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix16":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix16", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix17":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix17", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix18":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix18", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix19":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix19", uEditParent.gameObject, panel
                          =>
                        {
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix20":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix20", uEditParent.gameObject, panel
                          =>
                        {
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Fix21":
                        PanelManager.Create<ObjectFix>("UI/Prefab/Object/Object_Fix21", uEditParent.gameObject, panel
                          =>
                        {
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Pig":
                        PanelManager.Create<ObjectPig>("UI/Prefab/Object/Object_Pig", uEditParent.gameObject, panel
                          =>
                        {
                            // The pig is kept for later totals. A total reported before the pig
                            // was built is passed on now, but only if it is above zero.
                            pig = panel;
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                            if (TotalCoin > 0)
                                pig.SetTotalCoin(TotalCoin);
                        });
                        break;
                    case "Edit_FallCoin":
                        PanelManager.Create<ObjectFallCoin>("UI/Prefab/Object/Object_FallCoin", uEditParent.gameObject, panel
                          =>
                        {
                            // A falling-coin object starts its effect when drawing ends and
                            // reports coin totals back through SetTotalCoin.
                            mLis_RigidbodyCallback.Add(panel.StartEffect);
                            panel.Json_LineData = node;
                            panel.Callback = SetTotalCoin;
                        });
                        break;
                    case "Edit_Rubber":
                        PanelManager.Create<ObjectRubber>("UI/Prefab/Object/Object_Rubber", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Antigravity":
                        var antigra = PanelManager.Create<ObjectAntigravity>("UI/Prefab/Object/Object_Antigravity", uEditParent.gameObject,
                          panel
                            =>
                          {
                              panel.Json_LineData = node;
                          });
                        // As first sibling it is drawn before the other objects in the same
                        // container, so Unity UI shows it beneath them.
                        antigra.GetComponent<RectTransform>().SetAsFirstSibling();
                        break;
                    case "Edit_MountPoint":
                        PanelManager.Create<ObjectMountPoint>("UI/Prefab/Object/Object_MountPoint", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Conveyor":
                        PanelManager.Create<ObjectConveyor>("UI/Prefab/Object/Object_Conveyor", uEditParent.gameObject, panel
                          =>
                        {
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Rocket":
						PanelManager.Create<ObjectRocket>("UI/Prefab/Object/Object_Rocket", uEditParent.gameObject, panel 
							=> { panel.Json_LineData = node;});
						break;
					case "Edit_AirFan":
						PanelManager.Create<ObjectAirFan>("UI/Prefab/Object/Object_AirFan", uEditParent.gameObject, panel 
							=> { panel.Json_LineData = node;});
						break;
					case "Edit_Portal":
                        PanelManager.Create<ObjectPortal>("UI/Prefab/Object/Object_Portal", uEditParent.gameObject, panel
                            => { panel.Json_LineData = node; });
						break;
                    case "Edit_Prefab":
                        PanelManager.Create<ObjectPrefab>("UI/Prefab/Object/Object_Prefab", uEditParent.gameObject, panel 
                            => { panel.Json_LineData = node; });
                        break;
					case "Edit_TipsPen":
                        // Tip objects go under the tips container, which is hidden when IsSave is
                        // true.
                        PanelManager.Create<ObjectTipsPen>("UI/Prefab/Object/Object_TipsPen", uEditTips.gameObject, panel 
                            => { panel.Json_LineData = node; });
						break;
					case "Edit_TipsText":
                        PanelManager.Create<ObjectTipsText>("UI/Prefab/Object/Object_TipsText", uEditTips.gameObject, panel 
                            => { panel.Json_LineData = node; });
                        break;
                    case "Edit_TipsArc":
                        PanelManager.Create<ObjectTipsArc>("UI/Prefab/Object/Object_TipsArc", uEditTips.gameObject, panel
                            => { panel.Json_LineData = node; });
                        break;
                    case "Edit_Tips":
                        PanelManager.Create<ObjectTips>("UI/Prefab/Object/Object_Tips", uEditTips.gameObject, panel
                            => { panel.Json_LineData = node; });
                        break;
					case "Edit_NoDraw":
						PanelManager.Create<ObjectNoDraw>("UI/Prefab/Object/Object_NoDraw", uEditParent.gameObject, panel
							=> { panel.Json_LineData = node; });
						break;
					case "Edit_Image":
						PanelManager.Create<ObjectImage>("UI/Prefab/Object/Object_Image", uEditParent.gameObject, panel 
							=> { panel.Json_LineData = node; });
						break;
                    case "Edit_Ball":
                        sObjectBall = PanelManager.Create<ObjectBall>("UI/Prefab/Object/Object_Ball", uEditParent.gameObject, panel
                          =>
                        {
                            // The ball gets its body only when drawing ends.
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
                    case "Edit_Spine":
                        // The created spine is kept in sObjectSpine and placed under its own
                        // container rather than the main one.
                        sObjectSpine = PanelManager.Create<ObjectSpine>("UI/Prefab/Object/Object_Spine", uEditSpine.gameObject, panel
                          => { panel.Json_LineData = node; });
                        break;
                    case "Edit_Line":
                        PanelManager.Create<ObjectLine>("UI/Prefab/Object/Object_Line", uEditParent.gameObject, panel
                          =>
                        {
                            // Drawn lines from the description register OpenRigidbody, so their
                            // physics also waits for the end of drawing.
                            mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
                            panel.Json_LineData = node;
                        });
                        break;
					case "Edit_Trajectory":
                        PanelManager.Create<ObjectTrajectory>("UI/Prefab/Object/Object_Trajectory", uEditParent.gameObject, panel
                          =>
					    {
					        // Trajectories likewise wait for the end of drawing before
					        // OpenRigidbody runs.
					        mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
					        panel.Json_LineData = node;
					    });
						break;
					case "Edit_SolidObj":
						// The functiontype field is parsed as an integer and picks a prefab
						// variant by suffix. For example, Move gives
						// "UI/Prefab/Object/Object_Solid_Move", while a value matching none of the
						// listed cases keeps the plain "UI/Prefab/Object/Object_Solid" path. A
						// non-numeric value makes int.Parse throw and stops the rest of the build.
						int functionid = int.Parse(node["functiontype"].ToString());
                        string path = "UI/Prefab/Object/Object_Solid";
						switch ((EditSolidObj.AttributeType)functionid)
                        {
							case EditSolidObj.AttributeType.Gravity:
								path += "_Gravity";
								break;
							case EditSolidObj.AttributeType.Seesaw:
                                path += "_Seesaw";
								break;
							case EditSolidObj.AttributeType.FixedRotation:
                                path += "_FixedRotation";
								break;
							case EditSolidObj.AttributeType.Move:
                                path += "_Move";
								break;
							case EditSolidObj.AttributeType.Pitfall:
                                path += "_Pitfall";
								break;
							case EditSolidObj.AttributeType.Spring:
                                path += "_Spring";
								break;
							case EditSolidObj.AttributeType.UnableDraw:
                                path += "_UnableDraw";
								break;
							default:
								break;
						}
						PanelManager.Create<ObjectSolid>(path, uEditParent.gameObject, panel
							=> { 
								// Every solid variant registers OpenRigidbody, whichever suffix
								// was chosen.
								mLis_RigidbodyCallback.Add(panel.OpenRigidbody);
							    panel.Json_LineData = node; 
							});
						break;
					default:
						break;
				}
			}
			if(sObjectSpine && sObjectBall)
                sObjectBall.sObjectSpine = sObjectSpine;
		}
	}

    #region Private 方法

    /// <summary>
    /// Called by the draw tool when drawing ends. It runs each collected start method in the order
    /// the objects were built, skipping null entries, and then drops the list.
    /// </summary>
    private void EventDrawLineOver()
    {
        for (int i = 0; i < mLis_RigidbodyCallback.Count; i++)
        {
            if (mLis_RigidbodyCallback[i] != null)
                mLis_RigidbodyCallback[i]();
        }
        mLis_RigidbodyCallback = null;
    }

    /// <summary>
    /// Called by the draw tool with each stroke's length. The total is shown as the float's default
    /// string, so strokes of 12.5 and then 7.5 show "12.5" and then "20".
    /// </summary>
    private void EventDrawIn(float length)
    {
        DrawAllLength += length;
        Tx_Length.text = DrawAllLength + string.Empty;
    }

    #endregion

    /// <summary>
    /// Receives coin totals from falling-coin objects. It stores the value and forwards it to the
    /// pig if one exists; otherwise the pig's build callback passes on a stored total above zero
    /// once the pig is created.
    /// </summary>
    public void SetTotalCoin(int num)
    {
        TotalCoin = num;
        if (pig != null)
            pig.SetTotalCoin(TotalCoin);
    }
}

/*
 * Declares one static slot per delegate type in a partial class, so its other parts share them.
 * The types cover DOTween tween callbacks and getter/setter pairs, Unity engine callbacks, XML
 * event handlers and WWWHelper callbacks. No field is assigned here, so each holds null until
 * other code sets it. Init is the only public member, and its only step is a call to Register in
 * the same class.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using System;
using System.Xml;
using System.Xml.Schema;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

public partial class DelegateFactory {
    //TweenCallback
    static DG.Tweening.TweenCallback Gen_Arg_TweenCallback;
    /// <summary>
    /// Parameterless callbacks from the base library and UnityEngine.Events sit beside the DOTween
    /// TweenCallback above.
    /// </summary>
    static System.Action Gen_Arg_System_Action;
    static UnityEngine.Events.UnityAction Gen_Arg_UnityEngine_Events_UnityAction;
    /// <summary>
    /// The generic delegates from here to the getters are all closed over int: a predicate, a
    /// one-argument action, a two-argument comparison and an int-to-int function.
    /// </summary>
    static System.Predicate<int> Gen_Arg_System_Predicate_Int;
    static System.Action<int> Gen_Arg_SystemInt;
    static System.Comparison<int> Gen_Arg_SystemComparisonInt;
    static System.Func<int, int> Gen_Arg_SystemFuncInt;
    /// <summary>
    /// DOTween takes a DOGetter and DOSetter of the same T to read a start value and write each
    /// step it computes, so these fields come in matched pairs, one pair per T.
    /// </summary>
    private static DG.Tweening.Core.DOGetter<float> Gen_Arg_System_SingleGetter;
    private static DG.Tweening.Core.DOSetter<float> Gen_Arg_System_SingleSetter;
    private static DG.Tweening.Core.DOGetter<double> Gen_Arg_System_DoubleGetter;
    private static DG.Tweening.Core.DOSetter<double> Gen_Arg_System_DoubleSetter;
    private static DG.Tweening.Core.DOGetter<int> Gen_Arg_System_Int32Getter;
    private static DG.Tweening.Core.DOSetter<int> Gen_Arg_System_Int32Setter;
    private static DG.Tweening.Core.DOGetter<uint> Gen_Arg_System_UInt32Getter;
    private static DG.Tweening.Core.DOSetter<uint> Gen_Arg_System_UInt32Setter;
    private static DG.Tweening.Core.DOGetter<long> Gen_Arg_System_Int64Getter;
    private static DG.Tweening.Core.DOSetter<long> Gen_Arg_System_Int64Setter;
    private static DG.Tweening.Core.DOGetter<ulong> Gen_Arg_System_UInt64Getter;
    private static DG.Tweening.Core.DOSetter<ulong> Gen_Arg_System_UInt64Setter;
    private static DG.Tweening.Core.DOGetter<string> Gen_Arg_System_StringGetter;
    private static DG.Tweening.Core.DOSetter<string> Gen_Arg_System_StringSetter;
    /// <summary>
    /// The Vector2, Vector3, Vector4, Quaternion and Color pairs are typed with DOTween's surrogate
    /// wrapper structs rather than the UnityEngine structs, so their T differs from the struct each
    /// field name carries.
    /// </summary>
    private static DG.Tweening.Core.DOGetter<DG.Tweening.Core.Surrogates.Vector2Wrapper> Gen_Arg_UnityEngine_Vector2Getter;
    private static DG.Tweening.Core.DOSetter<DG.Tweening.Core.Surrogates.Vector2Wrapper> Gen_Arg_UnityEngine_Vector2Setter;
    private static DG.Tweening.Core.DOGetter<DG.Tweening.Core.Surrogates.Vector3Wrapper> Gen_Arg_UnityEngine_Vector3Getter;
    private static DG.Tweening.Core.DOSetter<DG.Tweening.Core.Surrogates.Vector3Wrapper> Gen_Arg_UnityEngine_Vector3Setter;
    private static DG.Tweening.Core.DOGetter<DG.Tweening.Core.Surrogates.Vector4Wrapper> Gen_Arg_UnityEngine_Vector4Getter;
    private static DG.Tweening.Core.DOSetter<DG.Tweening.Core.Surrogates.Vector4Wrapper> Gen_Arg_UnityEngine_Vector4Setter;
    private static DG.Tweening.Core.DOGetter<DG.Tweening.Core.Surrogates.QuaternionWrapper> Gen_Arg_UnityEngine_QuaternionGetter;
    private static DG.Tweening.Core.DOSetter<DG.Tweening.Core.Surrogates.QuaternionWrapper> Gen_Arg_UnityEngine_QuaternionSetter;
    private static DG.Tweening.Core.DOGetter<DG.Tweening.Core.Surrogates.ColorWrapper> Gen_Arg_UnityEngine_Rendering_ColorGetter;
    private static DG.Tweening.Core.DOSetter<DG.Tweening.Core.Surrogates.ColorWrapper> Gen_Arg_UnityEngine_Rendering_ColorSetter;
    private static DG.Tweening.Core.DOGetter<UnityEngine.Rect> Gen_Arg_UnityEngine_RectGetter;
    private static DG.Tweening.Core.DOSetter<UnityEngine.Rect> Gen_Arg_UnityEngine_RectSetter;
    private static DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> Gen_Arg_UnityEngine_RectOffsetGetter;
    private static DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> Gen_Arg_UnityEngine_RectOffsetSetter;
    /// <summary>
    /// Unlike the pair typed with Vector3Wrapper above, this pair uses plain UnityEngine.Vector3.
    /// </summary>
    private static DG.Tweening.Core.DOGetter<UnityEngine.Vector3> Gen_Arg_UnityEngine_Vector3DOPathGetter;
    private static DG.Tweening.Core.DOSetter<UnityEngine.Vector3> Gen_Arg_UnityEngine_Vector3DOPathSetter;
    /// <summary>
    /// Takes one int argument, unlike the parameterless TweenCallback field at the top.
    /// </summary>
    private static DG.Tweening.TweenCallback<int> Gen_Arg_TweenCallbackint;
    /// <summary>
    /// Delegate types nested in UnityEngine classes: Camera, InputField, Canvas, Application,
    /// AudioClip and, further down, RectTransform.
    /// </summary>
    private static UnityEngine.Camera.CameraCallback Gen_Arg_CameraCallback;
    private static UnityEngine.UI.InputField.OnValidateInput Gen_Arg_UnityEngine_UI_InputField_OnValidateInput;
    private static UnityEngine.Events.UnityAction<System.String> Gen_Arg_UnityEngine_Events_UnityActionstring;
    private static UnityEngine.Canvas.WillRenderCanvases Gen_Arg_UnityEngine_Canvas_WillRenderCanvases;
    private static UnityEngine.Application.LowMemoryCallback Gen_Arg_UnityEngine_Application_LowMemoryCallback;
    private static UnityEngine.Application.AdvertisingIdentifierCallback Gen_Arg_UnityEngine_Application_AdvertisingIdentifierCallback;
    private static UnityEngine.Application.LogCallback Gen_Arg_UnityEngine_Application_LogCallback;
    private static UnityEngine.AudioClip.PCMReaderCallback Gen_Arg_UnityEngine_AudioClip_PCMReaderCallback;
    private static UnityEngine.AudioClip.PCMSetPositionCallback Gen_Arg_UnityEngine_AudioClip_PCMSetPositionCallback;
    /// <summary>
    /// Delegate types from System.Xml and System.Xml.Schema, with one field each.
    /// </summary>
    private static System.Xml.XmlNodeChangedEventHandler Gen_Arg_System_Xml_XmlNodeChangedEventHandler;
    private static System.Xml.Schema.ValidationEventHandler Gen_Arg_System_Xml_Schema_ValidationEventHandler;
    private static UnityEngine.RectTransform.ReapplyDrivenProperties Gen_Arg_UnityEngine_RectTransform_ReapplyDrivenProperties;
    /// <summary>
    /// Four delegate types nested in WWWHelper, one field for each, kept under their names as
    /// written.
    /// </summary>
    private static WWWHelper.WWWBeginDownLoad Gen_Arg_WWWHelper_WWWBeginDownLoad;
    private static WWWHelper.WWWDownloadGrogress Gen_Arg_WWWHelper_WWWDownloadGrogress;
    private static WWWHelper.WWWFinishDownLoad Gen_Arg_WWWHelper_WWWFinishDownLoad;
    private static WWWHelper.WWWDownLoadError Gen_Arg_WWWHelper_WWWDownLoadError;
    /// <summary>
    /// Typed as System.Action taking a NotiData, although the field name ends in Handle.
    /// </summary>
    private static System.Action<NotiData> Gen_Arg_System_ReceiveNotificationHandle;

    /// <summary>
    /// Init does nothing besides calling Register, so each call runs Register again.
    /// </summary>
    public static void Init() {
        Register();
    }
}

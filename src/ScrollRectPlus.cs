/*
 * ScrollRect that keeps its scrollbar handle image invisible except while the user scrolls. The
 * handle image comes from the vertical scrollbar, else from the horizontal one, and is hidden on
 * enable and on start. Starting a drag fades it to half alpha; Update fades it out once the drag
 * has ended and the scroll speed falls below 10.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// ScrollView上でのスクロール終了を取得するための継承クラス
/// </summary>
public class ScrollRectPlus : ScrollRect
{
    private Image scrollHandle; //追加: 画像を使用する

    /// <summary>
    /// Set when a drag starts and cleared once the fade-out begins, so the fade starts once per
    /// drag.
    /// </summary>
    [HideInInspector]
    public bool isScroll;
    [HideInInspector]
    public bool isDrag;

    //基本動作
    protected override void Start()
    {
        base.Start();

        if (scrollHandle == null)
        {
            if (this.verticalScrollbar)
            {
                scrollHandle = this.verticalScrollbar.handleRect.GetComponent<Image>();
            }
            else if (this.horizontalScrollbar)
            {
                scrollHandle = this.horizontalScrollbar.handleRect.GetComponent<Image>();
            }
        }

        //バーの画像を非表示にする
        if (scrollHandle != null)
        {
            // Zero duration hides the handle immediately; the last argument makes the fade ignore
            // Time.timeScale.
            scrollHandle.CrossFadeAlpha(0f, 0f, true);
        }
    }

    //別のVIewを開いたとき、画像をまた設定する
    protected override void OnEnable()
    {
        base.OnEnable();

        // OnEnable runs again whenever the view is reactivated, so a handle left visible is hidden
        // again.
        if (scrollHandle == null)
        {
            if (this.verticalScrollbar)
            {
                scrollHandle = this.verticalScrollbar.handleRect.GetComponent<Image>();
            }
            else if (this.horizontalScrollbar)
            {
                scrollHandle = this.horizontalScrollbar.handleRect.GetComponent<Image>();
            }
        }

        //バーの画像を非表示にする
        if (scrollHandle != null)
        {
            scrollHandle.CrossFadeAlpha(0f, 0f, true);
        }
    }

    /// <summary>
    /// Velocity keeps coasting after OnEndDrag, so the fade-out waits until its magnitude drops
    /// below 10.
    /// </summary>
    void Update()
    {
        //条件追加
        if ((velocity.magnitude < 10f) && (!isDrag) && (isScroll))
        {
            if (scrollHandle != null)
            {
                scrollHandle.CrossFadeAlpha(0f, 0.25f, true);
                isScroll = false;
            }
        }
    }

    //Override:Drag処理の開始に実行される
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        isDrag = true;
        isScroll = true;

        //条件追加:バーの画像を有効にする
        if (scrollHandle != null)
        {
            scrollHandle.CrossFadeAlpha(0.5f, 0.25f, true);
        }
    }

    //Override:Drag処理の終了に実行される
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // isScroll stays set so Update can still fade the handle once the coasting slows.
        isDrag = false;
    }
}

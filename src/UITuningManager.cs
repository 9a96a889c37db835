/*
 * Builds and drives the tuning screen's UI: one scrollable thumb per TuningManager part, a price
 * and total preview, a color picker for the current part and a set of popups. initialize rebuilds
 * the thumbs from TuningManager data, showSelectionScrollByType filters them by part type and
 * picks the current part, and updatePreview refreshes the price, highlights and current part view.
 * Update keeps the total and each thumb's unpurchased marker in step every frame, and
 * updatePreview also runs when TuningManager raises tuningPartsHasModified while this object is
 * enabled. Each popup opener closes all popups first, so the new one replaces any that was open.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITuningManager : UIBaseManager
{
    [SerializeField]
    private UIBaseWindow pickerWin;

    [SerializeField]
    private HSVPicker picker;

    [SerializeField]
    private GameObject thumbPrefab;

    [SerializeField]
    private GameObject buttonsBar;

    [SerializeField]
    private Button colorButton;

    [SerializeField]
    private GameObject scrollContent;

    [SerializeField]
    private UIBaseWindow ScrollContentWindows;

    [SerializeField]
    private GameObject currrentApplyPartViewContainer;

    [SerializeField]
    private Text previewPriceText;

    [SerializeField]
    private Text previewTotalAmountText;

    [SerializeField]
    private Text currentPartText;

    [SerializeField]
    private Image currentPartImage;

    [SerializeField]
    [Header("PopUps Windows")]
    private UIBaseWindow popupPartFreeAplies;

    [SerializeField]
    private UIBaseWindow popupPartPurchasedAplies;

    [SerializeField]
    private UIBaseWindow popupNotEnoughMoney;

    [SerializeField]
    private UIBaseWindow popupPay;

    [SerializeField]
    private UIBaseWindow popupBackLossApliesPart;

    /// <summary>
    /// Sprite of currentPartImage captured in Awake; updateCurrentPartView changes the view only
    /// once this is set.
    /// </summary>
    private Sprite currenPartSprite;

    /// <summary>
    /// Thumb objects created by initialize under scrollContent, destroyed and recreated on each
    /// call.
    /// </summary>
    private List<GameObject> thumbs = new List<GameObject>();

    /// <summary>
    /// Type buttons found under buttonsBar; filled by init, and refilled by reset when empty.
    /// </summary>
    private List<TuningPartsSelectByTypeButton> typeBtns = new List<TuningPartsSelectByTypeButton>();

    public HSVPicker Picker
    {
        get
        {
            return this.picker;
        }
    }

    public override void Awake()
    {
        this.initialize();
        if (this.currrentApplyPartViewContainer && this.currenPartSprite == null)
        {
            // Stored only when a current-part view container exists; otherwise
            // updateCurrentPartView never changes the image.
            this.currenPartSprite = this.currentPartImage.sprite;
        }
        base.Awake();
        this.init();
    }

    public override void Update()
    {
        base.Update();
        if (this.previewTotalAmountText)
        {
            // Refreshed every frame, so the total follows part changes without waiting for an
            // event.
            this.previewTotalAmountText.text = Singleton<TuningManager>.Instance.totalToPay().ToString();
        }
        foreach (GameObject thumb in this.thumbs)
        {
            TuningPart component = thumb.GetComponent<TuningPart>();
            // Child 1 of each thumb is a marker shown while its part is not purchased; child 0 is
            // the applied highlight, so the thumb prefab needs both children.
            component.transform.GetChild(1).gameObject.SetActive(!component.HasPurchase);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Added on enable and removed on disable and destroy, so the static event calls
        // updatePreview only while this object is enabled.
        TuningManager.tuningPartsHasModified += this.updatePreview;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        TuningManager.tuningPartsHasModified -= this.updatePreview;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        TuningManager.tuningPartsHasModified -= this.updatePreview;
    }

    /// <summary>
    /// Stores the color on the current part and tints the first MeshRenderer under its child 0, if
    /// one exists; with no current part nothing changes.
    /// </summary>
    private void changeColorCurrentPart(Color c)
    {
        if (Singleton<TuningManager>.Instance.CurrentPart)
        {
            Singleton<TuningManager>.Instance.CurrentPart.Color = c;
            if (Singleton<TuningManager>.Instance.CurrentPart.transform.GetChild(0).GetComponentInChildren<MeshRenderer>())
            {
                Singleton<TuningManager>.Instance.CurrentPart.transform.GetChild(0).GetComponentInChildren<MeshRenderer>().material.color = c;
            }
        }
    }

    /// <summary>
    /// Returns the screen to its idle state: scroll hidden, every type and color toggle off, price
    /// "0", preview and picker closed, color button disabled.
    /// </summary>
    public void reset()
    {
        this.showScrollContent(false);
        // Collects the type buttons if none are held yet, so the toggles below have something to
        // clear.
        if (this.typeBtns.Count == 0)
        {
            this.init();
        }
        foreach (TuningPartsSelectByTypeButton typeBtn in this.typeBtns)
        {
            typeBtn.Active = false;
        }
        if (this.colorButton.GetComponent<btnToggleColor>())
        {
            this.colorButton.GetComponent<btnToggleColor>().Active = false;
        }
        this.previewPriceText.text = "0";
        this.showPreview(false);
        this.showOrHidePicker(false);
        this.colorButton.enabled = false;
    }

    public void init()
    {
        this.typeBtns = new List<TuningPartsSelectByTypeButton>();
        this.typeBtns.AddRange(this.buttonsBar.GetComponentsInChildren<TuningPartsSelectByTypeButton>());
    }

    public void initialize()
    {
        // The old thumbs go before the list is rebuilt.
        foreach (GameObject thumb in this.thumbs)
        {
            // Destroy takes effect at the end of the frame, but the list is cleared now so no old
            // thumb is touched again.
            Object.Destroy(thumb);
        }
        this.thumbs.Clear();
        foreach (TuningPart tuningPart in Singleton<TuningManager>.Instance.TuningParts)
        {
            GameObject obj = Object.Instantiate<GameObject>(this.thumbPrefab);
            TuningPart component = obj.GetComponent<TuningPart>();
            // Field values are copied from the part returned by obtainPartInfo for this code, not
            // from the enumerated part itself.
            TuningPart partInfo = Singleton<TuningManager>.Instance.obtainPartInfo(tuningPart.Code);
            component.Active = partInfo.Active;
            component.IsApply = partInfo.IsApply;
            component.Color = partInfo.Color;
            component.Type = partInfo.Type;
            component.Code = partInfo.Code;
            component.Price = partInfo.Price;
            component.HasPurchase = partInfo.HasPurchase;
            Button button = obj.GetComponent<Button>();
            button.image.sprite = partInfo.Thumb;
            obj.name = partInfo.Code;
            // worldPositionStays false keeps the prefab's local layout under the scroll content.
            obj.transform.SetParent(this.scrollContent.transform, false);
            // Child 0 marks the part currently applied.
            obj.transform.GetChild(0).gameObject.SetActive(component.IsApply);
            this.thumbs.Add(obj);
        }
        this.colorButton.enabled = false;
        this.showPreview(false);
    }

    /// <summary>
    /// Adds a ScrollRectEnsureVisible to the scroll's parent if missing, shows only thumbs of the
    /// given type, makes that type's applied part current, refreshes the preview and then starts
    /// centering.
    /// </summary>
    public void showSelectionScrollByType(TuningPartType type)
    {
        if (!this.scrollContent.transform.parent.GetComponent<ScrollRectEnsureVisible>())
        {
            this.scrollContent.transform.parent.gameObject.AddComponent<ScrollRectEnsureVisible>();
        }
        ScrollRectEnsureVisible component = this.scrollContent.transform.parent.GetComponent<ScrollRectEnsureVisible>();
        component.Awake();
        // The mask and the 0.1 second animation time are set only while no mask is assigned.
        if (component._MaskTransform == null)
        {
            component._MaskTransform = this.scrollContent.transform.parent.gameObject.GetComponent<RectTransform>();
            component._AnimTime = 0.1f;
        }
        foreach (Transform transform in this.scrollContent.transform)
        {
            TuningPart part = transform.GetComponent<TuningPart>();
            Button button = transform.GetComponent<Button>();
            // Every thumb is made clickable again, including the ones hidden next.
            button.interactable = true;
            transform.gameObject.SetActive(part.Type == type);
        }
        Singleton<TuningManager>.Instance.CurrentPart = Singleton<TuningManager>.Instance.getApplyPart(type);
        this.updatePreview();
        base.StartCoroutine(this.centerScroll(component, type));
    }

    /// <summary>
    /// Waits 0.1 seconds, then centers on the first thumb of the type whose part info is Active;
    /// with no match the scroll stays where it is.
    /// </summary>
    private IEnumerator centerScroll(ScrollRectEnsureVisible center, TuningPartType type)
    {
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject thumb in this.thumbs)
        {
            TuningPart component = thumb.GetComponent<TuningPart>();
            if (component.Type == type && Singleton<TuningManager>.Instance.obtainPartInfo(component.Code).Active)
            {
                center.CenterOnItem(thumb.GetComponent<RectTransform>());
                break;
            }
        }
    }

    public void showPreview(bool show = true)
    {
        // The preview panel is the grandparent of the price text, and the color button is only
        // enabled while that panel is shown.
        this.previewPriceText.transform.parent.parent.gameObject.SetActive(show);
        this.colorButton.enabled = show;
    }

    public void showScrollContent(bool show = true)
    {
        if (this.ScrollContentWindows)
        {
            this.ScrollContentWindows.gameObject.SetActive(show);
        }
    }

    public void showOrHidePicker(bool show = false)
    {
        if (show)
        {
            base.open(this.pickerWin, true, true, false);
        }
        else
        {
            base.close(this.pickerWin, true);
        }
    }

    /// <summary>
    /// Toggles the picker window: its listeners are replaced by one that recolors the current part,
    /// and it starts from the part's color, or gray when there is no mesh; a call while it is open
    /// closes it and reruns the type filter.
    /// </summary>
    public void ShowPicker()
    {
        if (this.pickerWin)
        {
            // Clearing first keeps repeated calls from stacking color handlers.
            this.picker.onValueChanged.RemoveAllListeners();
            this.addListenerToPicker();
            // CurrentPart is used without a null check, so a part must be selected before the
            // picker is shown.
            if (Singleton<TuningManager>.Instance.CurrentPart.transform.GetChild(0).GetComponentInChildren<MeshRenderer>())
            {
                this.picker.AssignColor(Singleton<TuningManager>.Instance.CurrentPart.Color, true);
            }
            else
            {
                this.picker.AssignColor(Color.gray, false);
            }
            if (!this.pickerWin.IsOpen)
            {
                base.open(this.pickerWin, true, true, false);
            }
            else
            {
                base.close(this.pickerWin, true);
                this.showSelectionScrollByType(Singleton<TuningManager>.Instance.CurrentPart.Type);
            }
        }
    }

    public void addListenerToPicker()
    {
        this.picker.onValueChanged.AddListener(delegate (Color color)
        {
            this.changeColorCurrentPart(color);
        });
    }

    /// <summary>
    /// Shows each thumb's child 0 when obtainPartInfo reports that code as Active.
    /// </summary>
    public void updateHighLight()
    {
        foreach (GameObject thumb in this.thumbs)
        {
            TuningPart component = thumb.GetComponent<TuningPart>();
            component.transform.GetChild(0).gameObject.SetActive(Singleton<TuningManager>.Instance.obtainPartInfo(component.Code).Active);
        }
    }

    public void updateCurrentPartView(TuningPart tp)
    {
        // The view changes only when every reference is set and a sprite was captured in Awake;
        // the preview is shown either way.
        if (tp && this.currrentApplyPartViewContainer && this.currentPartText && this.currenPartSprite)
        {
            this.currentPartImage.sprite = tp.Thumb;
            this.currentPartText.text = tp.Code;
        }
        this.showPreview(true);
    }

    public void showNotEnoughMoney()
    {
        this.closeAllPopups();
        if (this.popupNotEnoughMoney)
        {
            base.open(this.popupNotEnoughMoney, true, true, false);
        }
    }

    public void showPartFreeAplies()
    {
        this.closeAllPopups();
        if (this.popupPartFreeAplies)
        {
            base.open(this.popupPartFreeAplies, true, true, false);
        }
    }

    public void showPartPurchasedAplies()
    {
        this.closeAllPopups();
        if (this.popupPartPurchasedAplies)
        {
            base.open(this.popupPartPurchasedAplies, true, true, false);
        }
    }

    public void showPAy()
    {
        this.closeAllPopups();
        if (this.popupPay)
        {
            base.open(this.popupPay, true, true, false);
        }
    }

    public void showBackLossApliesPart()
    {
        this.closeAllPopups();
        if (this.popupBackLossApliesPart)
        {
            base.open(this.popupBackLossApliesPart, true, true, false);
        }
    }

    /// <summary>
    /// Closes every popup; each show method calls this before opening its own.
    /// </summary>
    public void closeAllPopups()
    {
        base.close(this.popupPartFreeAplies, true);
        base.close(this.popupNotEnoughMoney, true);
        base.close(this.popupPartPurchasedAplies, true);
        base.close(this.popupPay, true);
        base.close(this.popupBackLossApliesPart, true);
    }

    /// <summary>
    /// Refreshes the price, the apply button, the highlights and the current part view from
    /// TuningManager.CurrentPart, which must be set.
    /// </summary>
    public void updatePreview()
    {
        if (this.previewPriceText)
        {
            float price = Singleton<TuningManager>.Instance.CurrentPart.Price;
            // Example: a Price of 500 shows "500" until HasPurchase is true, then "0".
            this.previewPriceText.text = (price * (Singleton<TuningManager>.Instance.CurrentPart.HasPurchase ? 0 : 1)).ToString();
            if (this.previewPriceText.transform.parent.parent.GetComponentInChildren<Button>())
            {
                // The first Button in the preview panel is disabled while the current part is
                // already applied.
                this.previewPriceText.transform.parent.parent.GetComponentInChildren<Button>().interactable = !Singleton<TuningManager>.Instance.CurrentPart.IsApply;
            }
        }
        this.showPreview(true);
        this.updateHighLight();
        this.updateCurrentPartView(Singleton<TuningManager>.Instance.CurrentPart);
    }
}

/*
 * Spreads jigsaw parts across a set of dock controls created under dockControlRootObj.
 * InitDockControls first takes the part size and works out how many controls fit, between 1 and 5.
 * It then computes one shared dockScale and instantiates that many controls. CreateDock and
 * AddDock hand parts to the controls in turn through dockControlIndex. A canvas resize, or setting
 * updateDocks, runs UpdateDocks. If the count is unchanged it only rescales; otherwise it pulls
 * every dock out, rebuilds the controls and hands the docks out again. InitDockControls must have
 * run before CreateDock or AddDock, and isBusy stops two rebuilds from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JigsawDockManager : MonoBehaviour
{
    [Tooltip("Минимальный размер части пазла в доке)")]
    public float minPuzzlePartSize = 200;

    [Tooltip("Максимальный размер части пазла в доке)")]
    public float maxPuzzlePartSize = 400;

    public
    RectTransform dockControlRootObj;

    public
    PuzzlePartDockControl dockControlPrefab;

    public
    JigsawPuzzleControl puzzleControl;

    [Tooltip("Ориентация ДОКОВ")]
    public
    PuzzlePartDockControl.Orientation dockOrientation = PuzzlePartDockControl.Orientation.Vertical;

    [Tooltip("Заполняются автоматически")]
    public
    PuzzlePartDockControl[] dockControls;

    [Tooltip("Заполняются автоматически (для вычисления количества доков)")]
    public
    Vector2 puzzlePartSize;

    /// <summary>
    /// Returns the dock root rather than this object's transform, so every size used by
    /// CalcDockCount and SetDockScale comes from the root's rect.
    /// </summary>
    public
    RectTransform rt
    {
        get
        {
            return dockControlRootObj;
        }
    }

    /// <summary>
    /// Used as a multiplier in SetDockScale and as a divisor in CalcDockCount.
    /// </summary>
    public const
    float dockScaleK = 0.65f;

    public
    float dockScale;

    /// <summary>
    /// Index of the control that receives the next part; CreateDock and AddDock wrap it back to 0.
    /// </summary>
    int
    dockControlIndex = 0;

    int
    dockControlCount = 0;

    public
    bool updateDocks;

    Canvas
    canvas;

    void Start()
    {
        canvas = GetComponentInParent<Canvas>();
        // Canvas size changes call OnScreenAspectChanged; OnDestroy removes this listener only if
        // the canvas was found.
        canvas.GetComponent<OnRectTransformResizeEvent>().onRectTransformResize.AddListener(OnScreenAspectChanged);
    }

    void OnDestroy()
    {
        if (canvas)
        {
            canvas.GetComponent<OnRectTransformResizeEvent>().onRectTransformResize.RemoveListener(OnScreenAspectChanged);
        }
    }

    void Update()
    {
        if (updateDocks)
        {
            updateDocks = false;
            UpdateDocks();
        }

    }

    public
    void ClearDockControls()
    {
        dockControlIndex = 0;
        dockControls = null;
        // Destroy is deferred to the end of the frame, so destroyed controls still appear in
        // GetComponentsInChildren until then.
        PuzzlePartDockControl[] controlList = dockControlRootObj.GetComponentsInChildren<PuzzlePartDockControl>();
        foreach (PuzzlePartDockControl c in controlList)
        {
            Destroy(c.gameObject);
        }
    }

    PuzzlePartDockControl CreateDockControl()
    {
        PuzzlePartDockControl c = Instantiate(dockControlPrefab);
        c.transform.SetParent(rt);
        // SetParent keeps world scale by default, so local scale is reset to 1 after parenting.
        c.transform.localScale = new Vector3(1, 1, 1);
        c.dockScale = dockScale;
        c.ClearDocks();
        return c;
    }

    public
    void InitDockControls(Vector2 mPuzzlePartSize)
    {
        ClearDockControls();

        puzzlePartSize = mPuzzlePartSize;
        // The count must be set before SetDockScale, which divides by it; CalcDockCount clamps to
        // 1..5, so the divisor is never zero.
        dockControlCount = CalcDockCount();

        SetDockScale();

        dockControls = new PuzzlePartDockControl[dockControlCount];
        for (int i = 0; i < dockControlCount; i++)
        {
            dockControls[i] = CreateDockControl();
        }
    }

    public
    void SetDockScale()
    {
        if (dockOrientation == PuzzlePartDockControl.Orientation.Horizontal)
        {
            dockScale = rt.rect.height / puzzlePartSize.y / dockControlCount * dockScaleK;
        }
        else
        {
            // Example: root width 1000, part width 200, 2 controls gives 1000 / 200 / 2 * 0.65 =
            // 1.625, which the clamp below cuts to 1.4.
            dockScale = rt.rect.width / puzzlePartSize.x / dockControlCount * dockScaleK;
        }

        dockScale = Mathf.Clamp(dockScale, 0.2f, 1.4f);
    }

    public
    void UpdateDockScale()
    {
        for (int i = 0; i < dockControlCount; i++)
        {
            dockControls[i].dockScale = dockScale;
            dockControls[i].UpdateDockScaleSizes();
        }
    }

    public
    PuzzlePartDock CreateDock(JigsawPuzzlePart mPuzzlePart)
    {
        // Round robin: with 3 controls the fourth part goes back to control 0.
        if (dockControlIndex >= dockControls.Length)
        {
            dockControlIndex = 0;
        }
        return dockControls[dockControlIndex++].CreateDock(mPuzzlePart);
    }

    public
    void UpdateDocks()
    {
        // StartCoroutine cannot run on an inactive object, and a rebuild already running is left
        // to finish.
        if (gameObject.activeInHierarchy && !isBusy)
        {
            StartCoroutine(doUpdateDocks());
        }
    }

    IEnumerator doUpdateDocks()
    {
        yield return 0;

        // The count is read one frame after the request.
        int newCount = CalcDockCount();
        if (newCount == dockControlCount)
        {
            SetDockScale();
            UpdateDockScale();
        }
        else
        {
            Debug.Log("*** newCount == " + newCount);
            if (!isBusy)
            {
                StartCoroutine(doUpdateDockCount());
            }
        }

    }

    bool
    isBusy;

    IEnumerator doUpdateDockCount()
    {
        isBusy = true;

        List<PuzzlePartDock> docks = new List<PuzzlePartDock>();
        for (int i = 0; i < dockControlCount; i++)
        {
            dockControls[i].AddDocksToList(docks);
        }

        // Docks are unparented first so destroying their old controls does not destroy them too.
        foreach (PuzzlePartDock d in docks)
        {
            d.rt.SetParent(null);
        }

        ClearDockControls();

        // Waits a frame so the deferred destroys finish before InitDockControls searches the root
        // for controls again.
        yield return 0;

        InitDockControls(puzzlePartSize);

        for (int i = 0; i < docks.Count; i++)
        {
            AddDock(docks[i]);
        }

        UpdateDockScale();
        
        isBusy = false;
    }


    public
    void AddDock(PuzzlePartDock dock)
    {
        if (dockControlIndex >= dockControls.Length)
        {
            dockControlIndex = 0;
        }
        dockControls[dockControlIndex++].AddDock(dock);
    }


    void OnScreenAspectChanged()
    {
        UpdateDocks();
    }


    public
    int CalcDockCount()
    {
        int dockCount = 1;

        // Example: part width 200 / 0.65 ≈ 307.7, inside 200..400; a root 1000 wide gives k ≈
        // 3.25, rounded to 3 controls.
        float newSize = Mathf.Clamp(puzzlePartSize.x / dockScaleK, minPuzzlePartSize, maxPuzzlePartSize);

        if (dockOrientation == PuzzlePartDockControl.Orientation.Horizontal)
        {
        }
        else
        {
            float k = rt.rect.width / newSize;
            dockCount = Mathf.RoundToInt(k);
            Debug.Log("K = " + k);
        }

        return Mathf.Clamp(dockCount, 1, 5);
    }


}

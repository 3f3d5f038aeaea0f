/*
 * Runs one jigsaw round. It first loads the current puzzle image. If the stored star count already
 * reaches the chosen complexity and KeepPuzzlesAssembled is on, the picture is shown assembled
 * with stars. Otherwise an N×N grid of parts with matching edge locks is built, dropped off screen
 * and moved into docks from JigsawDockManager. When every part reports Home, stars are stored, the
 * completion is logged and the celebration plays before the button panel appears.
 * isDropDownCompleted blocks PlayNextPuzzle and DebugPlayFinish until the drop animation ends.
 * playTime holds the start time while a round runs and -1 otherwise, so OnDestroy logs a cancel
 * only for unfinished rounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class JigsawPuzzleControl : MonoBehaviour
{
    public
    RectTransform puzzleRootObj;

    public
    RawImage puzzleHintImage;

    public
    JigsawPuzzleImage jigsawPuzzleImage;

    public
    AudioClip diassembleSound;

    public
    AudioClip completeSound;

    public
    ShowHideLargeButtons largeButtonPanel;

    public
    Stars stars;

    public
    BalloonGenerator balloonGenerator;

    public
    JigsawPuzzlePart puzzlePartPrefab;

    public
    JigsawPuzzlePart[,] puzzleParts;

    public
    JigsawDockManager dockManager;

    public
    RectTransform movingRoot;

    public
    bool debugNoDrop;

    /// <summary>
    /// First array dimension is columns, second rows, matching puzzleParts[x, y].
    /// </summary>
    public int columnCount
    {
        get
        {
            return puzzleParts.GetLength(0);
        }
    }

    public int rowCount
    {
        get
        {
            return puzzleParts.GetLength(1);
        }
    }

    public RectTransform rt
    {
        get
        {
            return transform as RectTransform;
        }
    }

    Canvas
    _canvas;

    public Canvas canvas
    {
        get
        {
            if (!_canvas)
            {
                _canvas = GetComponentInParent<Canvas>();
            }
            return _canvas;
        }
    }


    bool
    isDropDownCompleted;


    /// <summary>
    /// Start time of the running round, turned into elapsed seconds on completion and reset to -1.
    /// </summary>
    float
    playTime = -1;

    void Start()
    {
        HintImageOnOff();
        AppSettings.OnShowHintImageChanged.AddListener(HintImageOnOff);

        largeButtonPanel.gameObject.SetActive(false);
        PlayCurrentPuzzle();
    }

    void OnDestroy()
    {
        AppSettings.OnShowHintImageChanged.RemoveListener(HintImageOnOff);

        if (playTime > 0)
        {
            // Logged only while playTime holds a start time, that is, for a round left before
            // completion.
            AM.LogEvent(
                "Puzzle " + puzzleParts.GetLength(0) + "x" + puzzleParts.GetLength(1) + " Cancel",
                PuzzleLevels.currentPuzzleInfo.categoryName,
                PuzzleLevels.currentPuzzleInfo.id,
                PuzzleLevels.currentPuzzleInfo.StarCount.ToString()
                );
        }

    }

    void HintImageOnOff()
    {
        puzzleHintImage.GetComponent<CanvasGroup>().alpha = AppSettings.ShowHintImage ? 1 : 0;
    }


    public
    void PlayCurrentPuzzle()
    {
        stars.HideStars();

        if (PuzzleLevels.currentPuzzleInfo != null)
        {
            puzzleHintImage.texture = PuzzleLevels.currentPuzzleInfo.LoadTextureFromRes();
            jigsawPuzzleImage.Init(puzzleHintImage.texture, PuzzleLevels.currentPuzzleInfo);
        }

        PlayOrShowLoadedPuzzle();
    }

    /// <summary>
    /// Unlike PlayCurrentPuzzle, always rebuilds the puzzle even if it was already solved.
    /// </summary>
    public
    void RePlayCurrentPuzzle()
    {
        stars.HideStars();

        if (PuzzleLevels.currentPuzzleInfo != null)
        {
            puzzleHintImage.texture = PuzzleLevels.currentPuzzleInfo.LoadTextureFromRes();
            jigsawPuzzleImage.Init(puzzleHintImage.texture, PuzzleLevels.currentPuzzleInfo);
        }

        StartCoroutine(doGenerate());
    }


    public
    void PlayNextPuzzle()
    {
        if (!isDropDownCompleted)
        {
            return;
        }
        // Cleared at once, so a second request before the new puzzle starts dropping is ignored too.
        isDropDownCompleted = false;

        stars.HideStars();

        PuzzleInfo nextPuzzle = PuzzleLevels.GetNextPuzzleInfo();

        if (nextPuzzle != null)
        {
            PuzzleLevels.currentPuzzleInfo = nextPuzzle;
            StartCoroutine(doPlayNextPuzzle());
        }
        else
        {
            // игра закончена !
            SceneLoader.LoadScene(SceneLoader.Scenes.LevelMenu);
        }
    }

    IEnumerator doPlayNextPuzzle()
    {
        puzzleHintImage.texture = PuzzleLevels.currentPuzzleInfo.LoadTextureFromRes();
        jigsawPuzzleImage.StartImageTransition(puzzleHintImage.texture, PuzzleLevels.currentPuzzleInfo, 0.5f);
        yield return new WaitForSeconds(0.5f);
        PlayOrShowLoadedPuzzle();
    }

    void PlayOrShowLoadedPuzzle()
    {
        // Example: complexity setting 1 requires 2 stored stars to show the puzzle assembled.
        int complexity = (int)AppSettings.PuzzleComplexity + 1;

        if (PuzzleLevels.currentPuzzleInfo.StarCount >= complexity
            && AppSettings.KeepPuzzlesAssembled
            )
        {
            StartCoroutine(doShowStarsAndButtons());
        }
        else
        {
            StartCoroutine(doGenerate());
        }
    }

    IEnumerator doGenerate()
    {
        playTime = Time.realtimeSinceStartup;
        yield return 0;

        // Complexity setting 0 gives a 3x3 grid, 1 gives 4x4, and so on.
        int c = 3 + (int)AppSettings.PuzzleComplexity;
        Generate(c, c);
    }

    IEnumerator doShowStarsAndButtons()
    {
        // Set at once so PlayNextPuzzle is allowed for an already solved puzzle.
        isDropDownCompleted = true;

        yield return 0;

        stars.ShowStars(PuzzleLevels.currentPuzzleInfo.StarCount);
        yield return new WaitForSeconds(0.5f);

        jigsawPuzzleImage.PlayAnimalSoundAndName();
        jigsawPuzzleImage.SetRaycastBlock(true);

        if (!largeButtonPanel.gameObject.activeSelf)
        {
            largeButtonPanel.ShowButtons();
        }
    }

    void Update()
    {

    }

    public void ClearPuzzleParts()
    {
        JigsawPuzzlePart[] parts = puzzleRootObj.GetComponentsInChildren<JigsawPuzzlePart>();
        foreach (JigsawPuzzlePart p in parts)
        {
            Destroy(p.gameObject);
        }

        parts = movingRoot.GetComponentsInChildren<JigsawPuzzlePart>();
        foreach (JigsawPuzzlePart p in parts)
        {
            Destroy(p.gameObject);
        }

    }

    public
    void Generate(int columns, int rows)
    {
        // The array is allocated first so columnCount and rowCount report the new size to
        // MakePuzzlePart.
        puzzleParts = new JigsawPuzzlePart[columns, rows];

        // Parts still being dragged live under movingRoot, so both roots are cleared.
        ClearPuzzleParts();

        // Row by row from row 0, so the left and lower neighbours already exist when
        // GetPuzzlePartLocks reads them.
        for (int y = 0; y < rowCount; y++)
        {
            for (int x = 0; x < columnCount; x++)
            {
                puzzleParts[x, y] = MakePuzzlePart(x, y);
                puzzleParts[x, y].rt.anchoredPosition = GetPuzzlePartAnchoredHomePos(x, y);
            }
        }

        StartCoroutine(DropDownPuzzleAndMoveToDocksAnimated());
    }

    IEnumerator DropDownPuzzleAndMoveToDocksAnimated()
    {
        isDropDownCompleted = false;
        dockManager.InitDockControls(GetPuzzlePartSize());
        largeButtonPanel.HideButtons();

        yield return 0;

        float time = 0.25f / (rowCount * columnCount);
        // Half the canvas height plus one part height below centre, which is below the bottom
        // edge.
        float targetPosY = -(canvas.transform as RectTransform).rect.height / 2 - GetPuzzlePartSize().y;

        yield return new WaitForSeconds(0.3f);

        AdMan.Notify(AdMan.AdNotification.BeforePlayPuzzle);

        jigsawPuzzleImage.ShowImage(false, 0);
        yield return new WaitForSeconds(0.5f);

        MyUtils.PlayClip(diassembleSound);
        yield return new WaitForSeconds(0.3f);

        List<JigsawPuzzlePart> ppList = new List<JigsawPuzzlePart>();

        for (int y = 0; y < rowCount; y++)
        {
            for (int x = 0; x < columnCount; x++)
            {
                ppList.Add(puzzleParts[x, y]);

                // Each part falls over 0.1 to 0.8 seconds; the later 0.8 second wait covers the
                // slowest one.
                time = Random.Range(0.1f, 0.8f);
                Vector2 targetPos = puzzleParts[x, y].GetPuzzlePartHomePos();
                targetPos.y = targetPosY;
                puzzleParts[x, y].ppDragHandler.GoToTargetPoint(time, targetPos);
            }
        }

        // Shuffled so parts reach the docks in random order.
        MyUtils.Shuffle<JigsawPuzzlePart>(ppList);
        yield return new WaitForSeconds(0.8f);

        for (int i = 0; i < ppList.Count; i++)
        {
            JigsawPuzzlePart puzzlePart = ppList[i];
            dockManager.CreateDock(puzzlePart);
            // Waits a frame before reading the new dock's position.
            yield return 0;

            // A dock above the drop line gets a 0.3 second flight after a short pause; one below
            // it gets a zero-duration move.
            if (puzzlePart.dock.GetCanvasPos().y > targetPosY)
            {
                yield return new WaitForSeconds(0.15f);
                puzzlePart.ppDragHandler.GoToDock(0.3f);
            }
            else
            {
                puzzlePart.ppDragHandler.GoToDock(0, true);
            }
        }

        isDropDownCompleted = true;
    }

    public
    Vector2 GetPuzzlePartAnchoredHomePos(int x, int y)
    {
        float cellWidth = rt.rect.width / columnCount;
        float cellHeight = rt.rect.height / rowCount;

        // Cell centres relative to the rect centre: width 600 with 3 columns gives x values -200,
        // 0 and 200; row 0 gets the lowest y.
        float posX = cellWidth * x + cellWidth / 2 - rt.rect.width / 2;
        float posY = cellHeight * y + cellHeight / 2 - rt.rect.height / 2;

        return new Vector2(posX, posY);
    }

    int GetRandomLock()
    {
        // Random.Range on ints excludes 100, so 0..49 gives -1 and 50..99 gives 1, each half the
        // time.
        return Random.Range(0, 100) < 50 ? -1 : 1;
    }

    /// <summary>
    /// Sets all four sides of an existing part: each side takes the negated facing side of a
    /// neighbour where one exists and a random value otherwise; sides on the grid border stay 0.
    /// </summary>
    void AssignPuzzlePartLocks_Random(int x, int y)
    {
        Vector4 locks = Vector4.zero;

        if (x > 0)
        {
            if (puzzleParts[x - 1, y] != null)
            {
                locks.x = -puzzleParts[x - 1, y].puzzlePartLocks.z;
            }
            else
            {
                locks.x = GetRandomLock();
            }
        }

        if (x < columnCount - 1)
        {
            if (puzzleParts[x + 1, y] != null)
            {
                locks.z = -puzzleParts[x + 1, y].puzzlePartLocks.x;
            }
            else
            {
                locks.z = GetRandomLock();
            }
        }

        if (y > 0)
        {
            if (puzzleParts[x, y - 1] != null)
            {
                locks.w = -puzzleParts[x, y - 1].puzzlePartLocks.y;
            }
            else
            {
                locks.w = GetRandomLock();
            }
        }

        if (y < rowCount - 1)
        {
            if (puzzleParts[x, y + 1] != null)
            {
                locks.y = -puzzleParts[x, y + 1].puzzlePartLocks.w;
            }
            else
            {
                locks.y = GetRandomLock();
            }
        }

        puzzleParts[x, y].puzzlePartLocks = locks;
    }

    /// <summary>
    /// Builds locks as (left, top, right, bottom) where 1 is a tab, -1 a hole and 0 a flat border
    /// side. The first cell gets a random top and right. Left and bottom negate the facing sides of
    /// the left and lower neighbours. In the bottom row right is random and top copies the left
    /// neighbour's negated top; higher rows copy right from the cell below, negated. Example:
    /// top(0,0)=1 gives top(1,0)=-1 and top(2,0)=1. The top row keeps top 0 and the last column
    /// keeps right 0.
    /// </summary>
    Vector4 GetPuzzlePartLocks(int x, int y, bool random = true)
    {
        Vector4 locks = Vector4.zero;

        if (x == 0 && y == 0)
        {
            locks.y = GetRandomLock();
            locks.z = GetRandomLock();
        }
        else
        {
            if (x > 0)
            {
                locks.x = -puzzleParts[x - 1, y].puzzlePartLocks.z;
                if (y < rowCount - 1)
                {
                    locks.y = -puzzleParts[x - 1, y].puzzlePartLocks.y;
                }
            }
            else
            if (y < rowCount - 1)
            {
                if (random)
                {
                    locks.y = GetRandomLock();
                }
                else
                {
                    locks.y = -puzzleParts[x, y - 1].puzzlePartLocks.y;
                }
            }

            if (y > 0)
            {
                locks.w = -puzzleParts[x, y - 1].puzzlePartLocks.y;
                if (x < columnCount - 1)
                {
                    locks.z = -puzzleParts[x, y - 1].puzzlePartLocks.z;
                }
            }
            else
            if (x < columnCount - 1)
            {
                if (random)
                {
                    locks.z = GetRandomLock();
                }
                else
                {
                    locks.z = -puzzleParts[x - 1, y].puzzlePartLocks.z;
                }
            }
        }


        return locks;
    }

    public
    Vector2 GetPuzzlePartSize()
    {
        // Size of one grid cell of puzzleRootObj; it also sizes the docks.
        return new Vector2(puzzleRootObj.rect.width / columnCount, puzzleRootObj.rect.height / rowCount);
    }

    JigsawPuzzlePart MakePuzzlePart(int x, int y)
    {
        JigsawPuzzlePart pp = Instantiate(puzzlePartPrefab);
        pp.puzzleControl = this;
        pp.transform.SetParent(puzzleRootObj);
        pp.transform.localScale = new Vector3(1, 1, 1);
        pp.ColumnCount = columnCount;
        pp.RowCount = rowCount;
        pp.rt.sizeDelta = GetPuzzlePartSize();
        pp.posX = x;
        pp.posY = y;
        pp.puzzlePartLocks = GetPuzzlePartLocks(x, y);
        pp.name = pp.PuzzlePartName;
        pp.puzzleTexture = puzzleHintImage.mainTexture;
        pp.state = JigsawPuzzlePart.State.Home;

        pp.ApplyPuzzleInfo();

        Debug.Log("* Created " + pp.name);

        return pp;
    }

    public
    Vector2 GetPuzzlePartHomePos(JigsawPuzzlePart puzzlePart)
    {
        // Maps the cell position from this control's space into canvas space through world space.
        return canvas.transform.InverseTransformPoint(rt.TransformPoint(GetPuzzlePartAnchoredHomePos(puzzlePart.posX, puzzlePart.posY)));
    }

    public
    float GetDistanceToHome(JigsawPuzzlePart puzzlePart)
    {
        Vector2 canvasPos = canvas.transform.InverseTransformPoint(puzzlePart.rt.position);
        return (GetPuzzlePartHomePos(puzzlePart) - canvasPos).magnitude;
    }

    public
    bool IsNearToHome(JigsawPuzzlePart puzzlePart)
    {
        // Example: a part 200 wide counts as near when within 100 canvas units of its home.
        return GetDistanceToHome(puzzlePart) < puzzlePart.rt.rect.width / 2;
    }

    public
    bool IsPuzzleCompleted()
    {
        // Iterating a 2D array visits every cell, so one part not at Home means the puzzle is
        // unfinished.
        foreach (JigsawPuzzlePart p in puzzleParts)
        {
            if (p.state != JigsawPuzzlePart.State.Home)
            {
                return false;
            }
        }
        return true;
    }

    public
    void OnPuzzlePartHome(JigsawPuzzlePart puzzlePart)
    {
        if (IsPuzzleCompleted())
        {
            StartCoroutine(PuzzleCompleted());
        }
    }

    IEnumerator PuzzleCompleted()
    {
        // если завершены сложные пазлы, то все звезды ставим в положенные
        PuzzleLevels.currentPuzzleInfo.SetStarCountIfMoreStars((int)AppSettings.PuzzleComplexity + 1);

        AdMan.Notify(AdMan.AdNotification.PuzzleCompleted);

        try
        {
            // Turns the start time into elapsed seconds; the "#" format rounds to a whole number,
            // e.g. 42.6 becomes "43".
            playTime = Time.realtimeSinceStartup - playTime;
            AM.LogEvent(
                "Puzzle " + puzzleParts.GetLength(0) + "x" + puzzleParts.GetLength(1) + " Complete",
                PuzzleLevels.currentPuzzleInfo.categoryName,
                PuzzleLevels.currentPuzzleInfo.id,
                playTime.ToString("#")
                );
            playTime = -1;
        }
        catch (System.Exception) {}


        MyUtils.PlayClip(completeSound);

        jigsawPuzzleImage.ShowImage(true, 0.8f);
        yield return new WaitForSeconds(1f);
        // ShowStarsAnimated returns how long its animation takes, and that time is waited.
        yield return new WaitForSeconds(stars.ShowStarsAnimated((int)AppSettings.PuzzleComplexity + 1));
        yield return new WaitForSeconds(0.5f);

        balloonGenerator.gameObject.SetActive(true);
        // Waits until the balloon generator object has been deactivated.
        while (balloonGenerator.gameObject.activeSelf)
        {
            yield return 0;
        }

        jigsawPuzzleImage.PlayAnimalSoundAndName();
        while (jigsawPuzzleImage.isSoundPlaying)
        {
            yield return 0;
        }

        jigsawPuzzleImage.SetRaycastBlock(true);
        largeButtonPanel.ShowButtons();
    }

    public
    void DebugPlayFinish()
    {
        if (isDropDownCompleted)
        {
            StartCoroutine(doDebugPlayFinish());
        }
    }

    /// <summary>
    /// Sends each part not yet at Home to its home position, starting one every 0.1 seconds.
    /// </summary>
    IEnumerator doDebugPlayFinish()
    {
        foreach (JigsawPuzzlePart puzzlePart in puzzleParts)
        {
            if (puzzlePart.state != JigsawPuzzlePart.State.Home)
            {
                puzzlePart.ppDragHandler.GoToHome(0.2f);
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WellaZo;

/// <summary>
/// Play rules of a level: loads it, turns pointer strokes into lines, starts physics on the first
/// line and decides win or loss from what the seed reports.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// (isWin, isFirstWin). isFirstWin is true when the level was not solved before this win.
    /// </summary>
    public static event Action<bool, bool> GameEnded;

    public static int levelLoaded = 1;
    public static int starCount;
    public static int lineCount;
    public static DateTime playStartTime;
    public static DateTime firstDrawingEndTime;
    public static bool isReverseGravity;
    public static Item seedInfo;

    public Mode mode;
    public PenController penController;
    public WrongLine wrongLine;
    public GameObject hintPrefab;

    [HideInInspector]
    public GameObject seed;
    [HideInInspector]
    public bool pushHintBtn;
    [HideInInspector]
    public bool win;
    [HideInInspector]
    public string failedScreenshotName;

    public GameState GameState { get; private set; }

    // Both are fractions of the camera's orthographic size, so they follow the level's scale.
    const float MIN_POINT_GAP = 0.02f;
    const float OUT_OF_VIEW_MARGIN = 0.5f;

    GameObject hint;
    List<Rigidbody2D> heldBodies = new List<Rigidbody2D>();
    List<Vector3> strokePoints = new List<Vector3>();
    bool isDrawing;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only the play scene (GameplayMode) loads a level; the level editor loads and plays nothing
    /// by itself.
    /// </summary>
    void Start()
    {
        if (mode != Mode.GameplayMode)
        {
            return;
        }

        GameState     = GameState.Prepare;
        starCount     = 0;
        lineCount     = 0;
        playStartTime = DateTime.Now;
        Director.stageStarted = true;

        FindObjectOfType<LevelManager>().LoadLevelFromLevelFile(levelLoaded);

        // Not every level has a hint.
        hint = GameObject.FindGameObjectWithTag("Hint");
        if (hint != null)
        {
            hint.SetActive(false);
        }

        // Dynamic bodies wait as Kinematic until physics starts; their colliders still block the
        // pen meanwhile.
        foreach (Rigidbody2D body in FindObjectsOfType<Rigidbody2D>())
        {
            if (body.bodyType == RigidbodyType2D.Dynamic)
            {
                body.bodyType = RigidbodyType2D.Kinematic;
                heldBodies.Add(body);
            }
        }

        penController.gameObject.SetActive(false);
    }

    void Update()
    {
        if (mode != Mode.GameplayMode || GameState == GameState.GameOver)
        {
            return;
        }

        UpdateDrawing();

        if (GameState == GameState.Playing && IsSeedOutOfView())
        {
            LoseGame();
        }
    }

    #region === Drawing ===
    void UpdateDrawing()
    {
        Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pointer.z = 0f;

        if (Input.GetMouseButtonDown(0))
        {
            isDrawing = true;
            strokePoints.Clear();
            strokePoints.Add(pointer);
            wrongLine.transform.position = pointer;

            penController.gameObject.SetActive(true);
            penController.Activate();
        }
        else if (isDrawing && Input.GetMouseButton(0))
        {
            // A point is added only when nothing lies between the last point and the pointer.
            Vector3 last = strokePoints[strokePoints.Count - 1];
            if (wrongLine.isDrawable && Vector3.Distance(last, pointer) >= Camera.main.orthographicSize * MIN_POINT_GAP)
            {
                strokePoints.Add(pointer);
                wrongLine.transform.position = pointer;
            }
        }

        if (isDrawing && Input.GetMouseButtonUp(0))
        {
            isDrawing = false;
            penController.SetTransparent();

            if (strokePoints.Count >= 2)
            {
                MakeLine();
            }
        }
    }

    /// <summary>
    /// The line object sits at the stroke's first point; its edge points are relative to it.
    /// </summary>
    void MakeLine()
    {
        GameObject line = new GameObject("Line");
        line.tag = "Line";
        line.transform.position = strokePoints[0];

        Vector2[] localPoints = new Vector2[strokePoints.Count];
        for (int i = 0; i < strokePoints.Count; i++)
        {
            localPoints[i] = strokePoints[i] - strokePoints[0];
        }
        line.AddComponent<EdgeCollider2D>().points = localPoints;

        lineCount++;
        if (lineCount == 1)
        {
            firstDrawingEndTime = DateTime.Now;
            StartPhysics();
        }
    }
    #endregion

    #region === Physics ===
    public void StartAllPhysicsByTiltBtn()
    {
        StartPhysics();
    }

    void StartPhysics()
    {
        if (GameState != GameState.Prepare)
        {
            return;
        }

        GameState = GameState.Playing;

        foreach (Rigidbody2D body in heldBodies)
        {
            body.bodyType = RigidbodyType2D.Dynamic;
        }
        heldBodies.Clear();

        Vector2 gravity = Physics2D.gravity;
        gravity.y = isReverseGravity ? Mathf.Abs(gravity.y) : -Mathf.Abs(gravity.y);
        Physics2D.gravity = gravity;
    }

    bool IsSeedOutOfView()
    {
        Camera  cam    = Camera.main;
        float   margin = cam.orthographicSize * OUT_OF_VIEW_MARGIN;
        Vector3 offset = seed.transform.position - cam.transform.position;

        return Mathf.Abs(offset.y) > cam.orthographicSize + margin
            || Mathf.Abs(offset.x) > cam.orthographicSize * cam.aspect + margin;
    }
    #endregion

    #region === Seed reports ===
    public void CollectStar(GameObject star)
    {
        if (GameState != GameState.Playing)
        {
            return;
        }

        starCount++;
        Destroy(star);
        SoundController.Instance.PlaySound(SoundController.Instance.starGetting);
    }

    public void WinGame()
    {
        if (GameState != GameState.Playing)
        {
            return;
        }

        GameState = GameState.GameOver;
        win       = true;

        bool isFirstWin = Array.IndexOf(PlayerPrefs.GetString("LevelsSolved").Split(';'), levelLoaded.ToString()) < 0;

        // Levels above MAX_LEVEL_NUMBER are not regular levels and keep no record.
        if (levelLoaded <= ReferenceBook.MAX_LEVEL_NUMBER)
        {
            LevelManager.MarkLevelAsSolved(levelLoaded);
        }

        UpdateDailyMission();
        StartCoroutine(SaveScreenshot(levelLoaded + ".png"));

        SoundController.Instance.PlaySound(SoundController.Instance.avocadoSucking);
        SoundController.Instance.PlaySound(SoundController.Instance.win);

        if (GameEnded != null)
        {
            GameEnded(true, isFirstWin);
        }
    }

    public void LoseGame()
    {
        if (GameState != GameState.Playing)
        {
            return;
        }

        GameState = GameState.GameOver;
        win       = false;

        failedScreenshotName = "failed_" + levelLoaded + ".png";
        StartCoroutine(SaveScreenshot(failedScreenshotName));

        SoundController.Instance.PlaySound(SoundController.Instance.gameOver);

        if (GameEnded != null)
        {
            GameEnded(false, false);
        }
    }
    #endregion

    /// <summary>
    /// Only today's missions count. The second mission compares the item in use (the trial item
    /// while one runs) with its target index; the third needs three stars on its level.
    /// </summary>
    void UpdateDailyMission()
    {
        DailyMissionData data = DataSaver.loadData<DailyMissionData>(ReferenceBook.DAILY_MISSION_DATA);
        if (data == null || data.missionDate.Date != DateTime.Now.Date)
        {
            return;
        }

        int usingItem = -1;
        switch (data.secondMissionType)
        {
            case (int)DailyMissionManager.SECOND_MISSION.SEED:
                usingItem = seedInfo.item_num;
                break;
            case (int)DailyMissionManager.SECOND_MISSION.BRUSH:
                usingItem = UsingItem(Director.FREE_TRY_TYPE.LINE, ReferenceBook.USING_LINE);
                break;
            case (int)DailyMissionManager.SECOND_MISSION.BG:
                usingItem = UsingItem(Director.FREE_TRY_TYPE.BG, ReferenceBook.USING_BG);
                break;
        }

        if (usingItem == data.secondMissionTargetNum)
        {
            data.isSecondMissionComplete = true;
        }

        if (levelLoaded == data.thirdMissionLevelNum && starCount == 3)
        {
            data.isThirdMissionComplete = true;
        }

        DataSaver.saveData<DailyMissionData>(data, ReferenceBook.DAILY_MISSION_DATA);
    }

    int UsingItem(Director.FREE_TRY_TYPE trialType, string usingKey)
    {
        if (Director.currentFreeType == trialType)
        {
            return Director.Instance.freeTrialItemIndex;
        }

        return PlayerPrefs.GetInt(usingKey, 0);
    }

    /// <summary>
    /// Saves the whole screen as persistentDataPath/fileName once the frame is drawn.
    /// </summary>
    IEnumerator SaveScreenshot(string fileName)
    {
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName), tex.EncodeToPNG());
    }

    public void ShowHint()
    {
        if (hint != null)
        {
            hint.SetActive(true);
        }
    }
}

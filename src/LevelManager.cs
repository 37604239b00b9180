/*
 * Builds puzzle levels in the scene from per-level JSON resources and captures the scene back into
 * those files. It also records solved levels and star counts in PlayerPrefs. Loading always starts
 * with ClearScene, then instantiates prefabs from Resources by path and applies the stored
 * transforms and settings. Saving (OverwriteLevelData or SaveLevelData) first checks object counts
 * in the scene, then serializes through GetLevelData, indents with JsonEnterConvert, writes the
 * file and starts the SnapShot coroutine for a PNG thumbnail. Batch helpers split a combined file
 * or re-serialize ranges of level files. Start letterboxes the main camera to a 16:9 viewport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// MonoBehaviour whose instance methods find level objects in the active scene by tag or by
/// component type. The static helpers build file paths and record player progress.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public List<Vector2> listLineRendererPos;

    /// <summary>
    /// Path of the combined multi-level file that SeperateLevelFiles reads. System.IO resolves this
    /// relative path against the current working directory.
    /// </summary>
    public static string JsonPath() // 통파일 경로.
    {
        string path = "Assets/_DrawDotGame/Resources/Json/LevelsData.json";
        return path;
    }

    /// <summary>
    /// For example, level 7 gives "Assets/Resources/Json/7.json". Its file name matches the
    /// resource name "Json/7" that LoadLevelFromLevelFile loads, and GetTotalLevelNumber probes
    /// these paths.
    /// </summary>
    public static string JsonFilesPath(int levelNum) // 레벨 낱개 파일 경로.
    {
        string path = "Assets/Resources/Json/" + levelNum + ".json";
        return path;
    }

    /// <summary>
    /// For example, level 12 gives ".../Screenshots/12.png". SnapShot writes the PNG to this path.
    /// </summary>
    public static string ScreenshotPath(int levelNumber) // 스크린샷 경로.
    {
        string path = "Assets/Resources/Screenshots/" + levelNumber.ToString() + ".png";
        return path;
    }

    /// <summary>
    /// Runs in Awake, so ReferenceBook is initialised before this component's Start and before any
    /// later load call on it.
    /// </summary>
    private void Awake()
    {
        ReferenceBook.Init();
    }

    /// <summary>
    /// Pixel size of the screenshot render texture and of the PNG it produces.
    /// </summary>
    public static int        ssWidth  = 390;
    public static int        ssHeight = 220;
    /// <summary>
    /// Passed to the RenderTexture constructor as its depth-buffer bit count.
    /// </summary>
    public static int        bitType  = 16;


    /// <summary>
    /// Fits the main camera's viewport rect to a centred 16:9 area, leaving bars on the sides or on
    /// top and bottom.
    /// </summary>
    void Start()
    {
        Camera camera    = Camera.main;
        float  viewRatio = 1.7777778f; // 16:9비 (width/height)
        float  newratio  = camera.pixelWidth / (float)camera.pixelHeight;
        // A result below 1 means the screen is narrower than 16:9, and above 1 means it is wider.
        float  result    = newratio / viewRatio;
        // Narrower screen: keep full width and shrink the height. Example: 1920x1200 gives
        // newratio 1.6 and result 0.9, so height is 0.9 and y is 0.05, leaving equal bars top and
        // bottom.
        if (result < 1f)
        {
            Rect rect = camera.rect;
            rect.width  = 1f;
            rect.height = result;
            rect.x      = 0;
            rect.y      = (1f - result) / 2f;
            camera.rect = rect;
        }
        else
        {
            // Wider screen: keep full height and shrink the width. Example: 2340x1080 gives result
            // about 1.219, so width is about 0.820 and x about 0.090, leaving equal bars left and
            // right.
            float value = 1f / result;
            Rect  rect  = camera.rect;
            rect.width  = value;
            rect.height = 1f;
            rect.x      = (1f - value) / 2f;
            rect.y      = 0f;
            camera.rect = rect;
        }
    }


    /// <summary>
    /// Removes every level object before a load. GameManager's seed reference is cleared first so
    /// it does not point at the destroyed seed. DestroyImmediate removes objects within this call,
    /// so the load that follows does not find old objects mixed with new ones.
    /// </summary>
    public void ClearScene()
    {
        // GameManager 가 인스턴스 되어있으면.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.seed = null; // 씨 레퍼런스 초기화.
        }

        // 땅 위 장식
        foreach (GameObject tile in GameObject.FindGameObjectsWithTag("GroundDeco"))
        {
            DestroyImmediate(tile);
        }

        // 장애물, 움직이는 장애물
        foreach (GameObject obstacle in GameObject.FindGameObjectsWithTag("Obstacle"))
        {
            DestroyImmediate(obstacle);
        }

        //씨.
        foreach (GameObject seed in GameObject.FindGameObjectsWithTag("Seed"))
        {
            DestroyImmediate(seed);
        }

        //바디
        foreach (GameObject body in GameObject.FindGameObjectsWithTag("AvocadoBody"))
        {
            DestroyImmediate(body);
        }

        //별
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("Star"))
        {
            DestroyImmediate(star);
        }

        // 팬, FAN
        FanController[] fanList = FindObjectsOfType<FanController>();
        foreach (FanController fan in fanList)
        {
            DestroyImmediate(fan.gameObject);
        }

        PortalController[] portalController = FindObjectsOfType<PortalController>();
        foreach (PortalController portal in portalController)
        {
            DestroyImmediate(portal.gameObject);
        }

        // FindGameObjectWithTag returns a single object, so only one Hint-tagged object is
        // destroyed per call.
        DestroyImmediate(GameObject.FindGameObjectWithTag("Hint"));
    }

    /// <summary>
    /// Rebuilds level levelNumber from the TextAsset at resource "Json/N". The order is seed,
    /// avocado, three stars, optional hint, obstacles, fans, portals with pairing, then ground
    /// decorations. A GameManager must be in the scene because gm is used for the seed and the hint
    /// prefab.
    /// </summary>
    public void LoadLevelFromLevelFile(int levelNumber) // *******************  Json 로 레벨을 로딩.
    {
        ClearScene();
        TextAsset jsonData   = Resources.Load("Json/" + levelNumber) as TextAsset;
        string    myJsonData = jsonData.text;

        GameObject seed     = null;
        GameObject avocado  = null;
        GameObject starA    = null;
        GameObject starB    = null;
        GameObject starC    = null;

        LevelData mLevelData = JsonUtility.FromJson<LevelData>(myJsonData);

        GameManager gm = FindObjectOfType<GameManager>();

        // If the number stored in the file differs from the requested one, nothing is instantiated
        // and the scene stays cleared.
        if (mLevelData.levelNumber == levelNumber)
        {
            //씨
            seed = Instantiate(Resources.Load("GamePlay/Seed"), mLevelData.seedPosition, Quaternion.identity) as GameObject;
            gm.seed = seed;

            //아보카도
            avocado = Instantiate(Resources.Load("GamePlay/AvocadoChr"), mLevelData.avocadoPosition, Quaternion.identity) as GameObject;
            // When the flag is false, the x scale is negated. GetLevelData sets this flag from the
            // sign of localScale.x, so facing survives a save and load.
            if (!mLevelData.avocadoSeeingLeft)
            {
                Vector3 origScale = avocado.transform.localScale;
                origScale.x                 *= -1f;
                avocado.transform.localScale =  origScale;
            }

            //별
            starA      = Instantiate(Resources.Load("GamePlay/Star"), mLevelData.star_A_Position, Quaternion.identity) as GameObject;
            // Stars get fixed names, but GetLevelData assigns A, B and C in the order the tag
            // search returns them, not by these names.
            starA.gameObject.name = "StarA";
            starB      = Instantiate(Resources.Load("GamePlay/Star"), mLevelData.star_B_Position, Quaternion.identity) as GameObject;
            starB.gameObject.name = "StarB";
            starC      = Instantiate(Resources.Load("GamePlay/Star"), mLevelData.star_C_Position, Quaternion.identity) as GameObject;
            starC.gameObject.name = "StarC";
            
            // A hint is created only for a non-empty spriteId. The sprite comes from "Hints/" plus
            // that id, which GetLevelData saves as the sprite's name.
            if (mLevelData.hintData.spriteId != String.Empty)
            {
                GameObject hintObj = Instantiate(gm.hintPrefab, mLevelData.hintData.position, mLevelData.hintData.rotation);
                hintObj.transform.localScale = mLevelData.hintData.scale;
                hintObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Hints/" + mLevelData.hintData.spriteId);
            }
            
           // Obstacles whose trimmed id is in this list keep their prefab colour. Every other
           // obstacle with a SpriteRenderer is tinted with ReferenceBook.obstacle_color.
           List<string> ignoreObsIds = new List<string>();
           ignoreObsIds.Add("Obstacle_7");
           ignoreObsIds.Add("Obstacle_14");
           ignoreObsIds.Add("Roller_L");
           ignoreObsIds.Add("Roller_M");
           ignoreObsIds.Add("Roller_S");
           ignoreObsIds.Add("Roller2_S");
           ignoreObsIds.Add("Roller2_M");
           ignoreObsIds.Add("Roller2_L");
           ignoreObsIds.Add("WireDestroyer");
            // 장애물 등
            foreach (ObstacleData oD in mLevelData.listObstacleData)
            {
                // The prefab path is "Obstacles/" plus the trimmed id. GetLevelData stores that id
                // from the object name with any "(...)" suffix removed.
                GameObject obstacle = Instantiate(Resources.Load("Obstacles/" + oD.id.Trim()), oD.position, oD.rotation) as GameObject;
                obstacle.transform.localScale = oD.scale;
                if (obstacle.GetComponent<SpriteRenderer>() && !ignoreObsIds.Contains(oD.id.Trim()))
                {
                    obstacle.GetComponent<SpriteRenderer>().color = ReferenceBook.obstacle_color; // 장애물 색 바뀌엇다고 표시.
                }

                // Every obstacle prefab needs a Rigidbody2D. isNotFixed true gives Dynamic and
                // false gives Kinematic, which mirrors how GetLevelData sets the flag.
                obstacle.GetComponent<Rigidbody2D>().bodyType = oD.isNotFixed ? RigidbodyType2D.Dynamic : RigidbodyType2D.Kinematic;

                //컨베이어 벨트일때 회전시키는 연산.
                ConveyorController conveyor = obstacle.GetComponent<ConveyorController>();
                if (conveyor != null)
                {
                    conveyor.rotateDirection = oD.rotateDirection;
                    conveyor.rotateSpeed     = oD.rotatingSpeed;
                }

                //움직이는 장애물 일때.
                if (oD.isMoving)
                {
                    // The loaded position becomes the movement start point, and the end point and
                    // timings come from the file.
                    ObstacleManager obsManger = obstacle.GetComponent<ObstacleManager>();
                    obsManger.isMoving          = true;
                    obsManger.startingPosition  = oD.position;
                    obsManger.endPosition       = oD.endPosition;
                    obsManger.movingTime        = oD.movingTime;
                    obsManger.midStopTime       = oD.midStopTime;
                    if (oD.grassChildren.Length > 0)
                    {
                        for (int i = 0; i < oD.grassChildren.Length; i++)
                        {
                            // Each decoration is parented to the moving obstacle and then placed
                            // by localPosition, matching the local positions GetLevelData saved,
                            // so it travels with the obstacle.
                            GameObject grass = Instantiate(Resources.Load("Decoration/Deco_" + oD.grassChildren[i].patternType), 
                                Vector3.zero, Quaternion.Euler(new Vector3(0, 0, oD.grassChildren[i].rotationZ)), obstacle.transform) as GameObject;

                            grass.transform.localPosition = oD.grassChildren[i].position;
                            grass.transform.localScale = oD.grassChildren[i].scale;
                            grass.GetComponent<SpriteRenderer>().size = oD.grassChildren[i].spriteSize;
                        }
                    }
                }
            }

            // 팬 로딩. 레벨 파일에서 불러오기.
            int idx = 1;
            foreach (FanData fanData in mLevelData.fanData)
            {
                GameObject fanObj = Instantiate(Resources.Load("Obstacles/Fan"), fanData.position, fanData.rotation) as GameObject;
                fanObj.name = "Fan_" + idx;
                idx++;
                FanController  fanController = fanObj.GetComponent<FanController>();
                fanObj.transform.localScale = fanData.scale;
                fanController.myDirection   = (FAN_DIRECTION)fanData.direction;
                fanController.windStrength  = fanData.fanSpeed;
                
                // The direction overwrites the rotation passed to Instantiate. Up is 0°, down
                // 180°, right -90°, left 90° about Z.
                switch ((FAN_DIRECTION)fanData.direction)
                {
                    case FAN_DIRECTION.TO_UP:
                        fanObj.transform.eulerAngles = new Vector3(0, 0, 0);
                        break; // 팬이 위로 바람 불어Main.
                    case FAN_DIRECTION.TO_BOTTOM:
                        fanObj.transform.eulerAngles = new Vector3(0, 0, 180);
                        break;
                    case FAN_DIRECTION.TO_RIGHT:
                        fanObj.transform.eulerAngles = new Vector3(0, 0, -90);
                        break;
                    case FAN_DIRECTION.TO_LEFT:
                        fanObj.transform.eulerAngles = new Vector3(0, 0, 90);
                        break;
                }
                
                // A zero in the file counts as unset and gets a default: scale one, start speed 3,
                // lifetime 3, emission 70, spin speed 10. A stored 0 therefore always loads as the
                // default.
                if (fanData.effectAreaScale == Vector2.zero)
                {
                    fanController.effectArea.gameObject.transform.localScale    = Vector3.one;
                }
                else
                {
                    fanController.effectArea.gameObject.transform.localScale    = fanData.effectAreaScale;
                }
                
                // The effect area's local position is applied as stored, with no default.
                fanController.effectArea.gameObject.transform.localPosition = fanData.effectAreaLocalPosition;
                
                if (fanData.effectStartSpeed == 0f)
                {
                    fanController.windEffect.startSpeed = 3f;
                }
                else
                {
                    fanController.windEffect.startSpeed = fanData.effectStartSpeed;
                }
                
                if (fanData.effectStartLifeTime == 0f)
                {
                    fanController.windEffect.startLifetime = 3f;
                }
                else
                {
                    fanController.windEffect.startLifetime = fanData.effectStartLifeTime;
                }
                
                if (fanData.effectEmissionRateOverTime == 0f)
                {
                    fanController.windEffect.emissionRate = 70;
                }
                else
                {
                    fanController.windEffect.emissionRate = fanData.effectEmissionRateOverTime;
                }
                
                if (fanData.fanSpinSpeed == 0f)
                {
                    fanController.fanSpinSpeed = 10f;
                }
                else
                {
                    fanController.fanSpinSpeed = fanData.fanSpinSpeed;
                }
            }

            // 포탈 추가 로딩
            HashSet<GameObject> portalObjects = new HashSet<GameObject>();
            foreach (PortalData data in mLevelData.portalData)
            {
                GameObject portalObject = Instantiate(Resources.Load("Obstacles/Portal"), data.myPosition, Quaternion.identity) as GameObject;
                portalObject.transform.localScale = data.myScale;
                portalObject.GetComponent<PortalController>().myNumber = data.portalNumber;                       // 포탈 숫자 설정.
                portalObject.GetComponent<PortalController>().myColor  = (PORTAL_COLOR)data.portalColor; // 포탈 칼러

                // 포탈 스프라이트 칼러 설정
                if (data.portalColor == (int)PORTAL_COLOR.COLOR_1)
                {
                    portalObject.transform.GetComponentInChildren<SpriteRenderer>().color = new Color32(255, 238, 4, 254);
                }
                else
                {
                    portalObject.transform.GetComponentInChildren<SpriteRenderer>().color = new Color32(0, 255, 192, 254);
                }

                portalObjects.Add(portalObject);
            }

            // 포탈 페어링 -- 생성 순서로 처리.
            foreach (GameObject portal in portalObjects)
            {
                if (portal.GetComponent<PortalController>().myPair != null)
                {
                    continue;
                }
                foreach (GameObject portalOther in portalObjects)
                {
                    if (portalOther.GetComponent<PortalController>().myPair != null)
                        continue;
                    if (portal.GetComponent<PortalController>().myNumber == portalOther.GetComponent<PortalController>().myNumber)
                    {
                        portal.GetComponent<PortalController>().myPair = portalOther;
                        portalOther.GetComponent<PortalController>().myPair = portal;
                    }
                }
            }

            // 지면 위 장식 물 지형 로드.
            foreach (GrassData data in mLevelData.grassData)
            {
                GameObject grass = Instantiate(Resources.Load("Decoration/Deco_" + data.patternType), data.position,
                    Quaternion.Euler(new Vector3(0,0,data.rotationZ))) as GameObject;
                grass.transform.localScale = data.scale;
                grass.GetComponent<SpriteRenderer>().size = data.spriteSize;
            }
        }
    }
    

    /// <summary>
    /// Returns false without writing when a check fails: a portal number not held by exactly two
    /// portals, or not exactly one Seed, one AvocadoBody and three Stars. It returns true once the
    /// file is written and the screenshot coroutine has started, before the PNG exists.
    /// </summary>
    public bool OverwriteLevelData(int levelNumber) // 전체 저장 처리 (레벨 합치기 → 파일 쓰기 → 스크린샷).
    {
        // MARK 포탈 짝 짓기 체크.
        // 포탈의 숫자가 홀수이면 저장 금지.
        PortalController[] portal = FindObjectsOfType<PortalController>();
        if (portal.Length > 0)
        {
            foreach (PortalController port in portal)
            {
                // The set holds the portal itself plus every portal with the same number. Example:
                // numbers 1, 1, 2 give a count of 1 for the portal numbered 2, so the save is
                // refused.
                HashSet<PortalController> count = new HashSet<PortalController>();
                count.Add(port);
                foreach (PortalController portOther in portal)
                {
                    if (portOther.myNumber == port.myNumber)
                    {
                        count.Add(portOther);
                    }
                }
                if (count.Count != 2)
                {
                    return false;
                }
            }
        }
        
        //씨 체크.
        GameObject[] seed = GameObject.FindGameObjectsWithTag("Seed");
        if (seed.Length != 1)
        {
            return false;
        }

        //아보카도
        GameObject[] avo = GameObject.FindGameObjectsWithTag("AvocadoBody");
        if (avo.Length != 1)
        {
            return false;
        }

        //별
        GameObject[] star = GameObject.FindGameObjectsWithTag("Star");
        if (star.Length != 3)
        {
            return false;
        }

        // GetLevelData produces compact JSON, and JsonEnterConvert adds newlines and tab
        // indentation before writing.
        string toJasonString = JsonEnterConvert(GetLevelData(levelNumber).ToCharArray());

        //파일에 쓰기
        using (StreamWriter jsonFile = new StreamWriter(JsonFilesPath(levelNumber), false))
        {
            jsonFile.Write(toJasonString);
            Debug.Log("Before write to file : " + toJasonString);
            jsonFile.Close();
        }

        // Starts the capture coroutine, which writes the PNG at the end of a later frame.
        TakeScreenshot(levelNumber);
        return true;
    }

    public void TakeScreenshot(int levelNumber) // 스크린샷 찍기.
    {
        StartCoroutine(SnapShot(ssWidth, ssHeight, levelNumber));
    }

    /// <summary>
    /// Hides the hint during capture and re-enables it afterwards. It waits for end of frame,
    /// renders the main camera once into a width×height ARGB32 texture and reads it back, then
    /// writes the PNG to ScreenshotPath.
    /// </summary>
    IEnumerator SnapShot(int width, int height, int levelNumber)
    {
        GameObject hint = GameObject.FindGameObjectWithTag("Hint");
        if (hint != null)
        {
            hint.SetActive(false);
        }

        RenderTexture rt = new RenderTexture(width, height, bitType, RenderTextureFormat.ARGB32);
        yield return new WaitForEndOfFrame();
        Camera.main.targetTexture = rt;
        Camera.main.Render();
        Camera.main.targetTexture = null;
        // ReadPixels reads from RenderTexture.active, so rt must be made active before the read.
        RenderTexture.active = rt;

        Texture2D tx = new Texture2D(width, height, TextureFormat.ARGB32, false);
        tx.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tx.Apply();
        RenderTexture.active = null;

        // Both temporary textures are destroyed after use so each capture does not leave them
        // allocated.
        DestroyImmediate(rt);
        byte[] bytes = tx.EncodeToPNG();
        Destroy(tx);

        string screenshotFilename = ScreenshotPath(levelNumber);

        File.WriteAllBytes(screenshotFilename, bytes);
        
        if (hint != null)
        {
            hint.SetActive(true);
        }
    }

    /// <summary>
    /// Counts consecutive level files starting at 1 and stops at the first missing number. Example:
    /// 1, 2, 3 and 5 present gives 3.
    /// </summary>
    public int GetTotalLevelNumber() // 총 레벨수 구하기.
    {
        int i = 1;
        while (File.Exists(JsonFilesPath(i)))
        {
            i++;
        }

        if (i == 1)
        {
            return 0; // 레벨 1이 없을 경우
        }

        return i - 1;
    }

    /// <summary>
    /// Same portal-pair rule as OverwriteLevelData, but it requires exactly one BallController
    /// instead of the seed, avocado and star counts. It also rejects negative level numbers. Any
    /// failure returns silently without writing.
    /// </summary>
    public void SaveLevelData(int currentLevel) // 레벨 저장.
    {
        //포탈 짝이 맞아 떨어지는지 판단.
        PortalController[] portal = FindObjectsOfType<PortalController>();
        if (portal.Length > 0)
        {
            foreach (PortalController port in portal)
            {
                HashSet<PortalController> count = new HashSet<PortalController>();
                count.Add(port);
                foreach (PortalController portOther in portal)
                {
                    if (portOther.myNumber == port.myNumber)
                    {
                        count.Add(portOther);
                    }
                }
                if (count.Count != 2)
                {
                    return;
                }
            }
        }
        
        //공 체크.
        BallController[] ball = FindObjectsOfType<BallController>();
        if (ball.Length != 1)
        {
            return;
        }

        if (currentLevel < 0)
        {
            return;
        }

        string toJasonString = GetLevelData(currentLevel);

        // WriteAllText replaces the whole file with the indented JSON.
        File.WriteAllText(JsonFilesPath(currentLevel), JsonEnterConvert(toJasonString.ToCharArray()));

        TakeScreenshot(currentLevel);
    }

    /// <summary>
    /// Snapshots the current scene into a LevelData and returns JsonUtility's compact JSON. A
    /// missing seed or avocado, or a star count other than three, only logs an error and stores
    /// fixed placeholder positions. The fan, portal and grass lists and the hint are assigned only
    /// when present, otherwise LevelData keeps its own defaults.
    /// </summary>
    string GetLevelData(int currentLevel) // 현재 씬에 있는 기믹들 값 얻어서 대입.
    {
        GameObject  seed   = GameObject.FindGameObjectWithTag("Seed");
        GameObject  avo    = GameObject.FindGameObjectWithTag("AvocadoBody");
        GameObject[] star  = GameObject.FindGameObjectsWithTag("Star");
        GameObject[] obs = GameObject.FindGameObjectsWithTag("Obstacle");
        
        List<ObstacleData> obstacleList = new List<ObstacleData>();
        
        for (int i = 0; i < obs.Length; i++)
        {
            // An obstacle-tagged object named exactly "bg" is left out of the level data.
            if (obs[i].name == "bg")
            {
                continue;
            }
            
            
            ObstacleData obsData = new ObstacleData();
            
            // Removes Unity's instance suffix to recover the prefab name. For example,
            // "Obstacle_7(Clone)" becomes "Obstacle_7", which the loader finds under "Obstacles/".
            string trimmedStr = obs[i].name.Split('(')[0].Trim();
            
            obsData.id          = trimmedStr;
            obsData.position    = obs[i].gameObject.transform.position;
            obsData.rotation    = obs[i].gameObject.transform.rotation;
            obsData.scale       = obs[i].gameObject.transform.localScale;
            
            // Every obstacle-tagged object except "bg" must have a Rigidbody2D, or this line
            // throws.
            if (obs[i].gameObject.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
            {
                obsData.isNotFixed = true;
            }
            else
            {
                obsData.isNotFixed = false;
            }

            if (obs[i].GetComponent<ConveyorController>() != null)
            {
                ConveyorController con = obs[i].GetComponent<ConveyorController>();
                obsData.rotateDirection = con.rotateDirection; // rotateDirection = 컨베이어벨트 용으로 사용하지 않는 변수.
                obsData.rotatingSpeed   = con.rotateSpeed;     // 로테이팅스피드 = 컨베이어벨트.
            }
            
            if (obs[i].GetComponent<ObstacleManager>() != null)
            {
                ObstacleManager objManager = obs[i].GetComponent<ObstacleManager>();
                obsData.isMoving     = objManager.isMoving;
                obsData.endPosition  = objManager.endPosition;
                obsData.movingTime   = objManager.movingTime;
                obsData.midStopTime  = objManager.midStopTime;
                
                // The visibility type is stored as an int, and the switch number is recorded only
                // for INVISIBLE obstacles.
                obsData.type = (int)objManager.myType;
                if (objManager.myType == OBSTACLE_VISIBILITY.INVISIBLE)
                {
                    obsData.switchNum = (int)objManager.mySwitchNum;
                }
                
                if (objManager.isMoving)
                {
                    // Child decorations are saved only for moving obstacles, using local positions
                    // so the loader can re-parent them.
                    List<GameObject> grassChildren = obs[i].transform.FindChildObjectsWithTag("GroundDeco");
                    if (grassChildren.Count > 0)
                    {
                        obsData.grassChildren = new GrassData[grassChildren.Count];
                        int j = 0;
                        foreach (GameObject grass in grassChildren)
                        {
                            GrassData data = new GrassData();
                            
                            data.patternType = grass.GetComponent<DecoManager>().decoration_type;
                            data.position    = grass.transform.localPosition;
                            // The Z angle is read from eulerAngles, so it is stored in the 0–360
                            // range.
                            data.rotationZ   = grass.transform.rotation.eulerAngles.z;
                            data.scale       = grass.transform.localScale;
                            data.spriteSize  = grass.GetComponent<SpriteRenderer>().size;
                            
                            obsData.grassChildren[j] = data;
                            j++;
                        }
                    }
                }
            }
            
            obstacleList.Add(obsData);
        }

        GameObject hintObj = GameObject.FindGameObjectWithTag("Hint");
        HintData hintData = new HintData();
        if (hintObj != null)
        {
            // The sprite's name becomes spriteId, which the loader resolves under "Hints/".
            hintData.spriteId = hintObj.GetComponent<SpriteRenderer>().sprite.name;
            hintData.position = hintObj.transform.position;
            hintData.rotation = hintObj.transform.rotation;
            hintData.scale    = hintObj.transform.localScale;
        }
        
        GameObject[] fans     = GameObject.FindGameObjectsWithTag("Fan");
        List<FanData> fanList = new List<FanData>();
        for (int i = 0; i < fans.Length; i++)
        {
            FanData       fanData = new FanData();
            FanController fan     = fans[i].gameObject.GetComponent<FanController>();

            fanData.position            = fans[i].gameObject.transform.position;
            fanData.rotation            = fans[i].gameObject.transform.rotation;
            fanData.scale               = fans[i].gameObject.transform.localScale;
            fanData.direction           = (int)fan.myDirection;
            fanData.fanSpeed            = fan.windStrength;
            fanData.fanSpinSpeed        = fan.fanSpinSpeed;
            // Only the constant value of each particle setting is read. These values feed the
            // loader's zero-means-default checks.
            fanData.effectStartSpeed    = fan.windEffect.main.startSpeed.constant;
            fanData.effectStartLifeTime = fan.windEffect.main.startLifetime.constant;
            fanData.effectEmissionRateOverTime = fan.windEffect.emission.rateOverTime.constant;
            fanData.effectAreaLocalPosition = fan.effectArea.gameObject.transform.localPosition;
            fanData.effectAreaScale = fan.effectArea.gameObject.transform.localScale;

            fanList.Add(fanData);
        }

        GameObject[] portals    = GameObject.FindGameObjectsWithTag("Portal");
        List<PortalData> portalList = new List<PortalData>();
        for (int i = 0; i < portals.Length; i++)
        {
            PortalData portalData = new PortalData();
            portalData.portalColor = (int)portals[i].gameObject.GetComponent<PortalController>().myColor; // 포탈 색으로 로딩. 
            portalData.portalNumber = portals[i].gameObject.GetComponent<PortalController>().myNumber; // 포탈 짝 구분.
            portalData.myPosition = portals[i].gameObject.transform.position; // 포탈 위치 로딩.
            portalData.myScale = portals[i].gameObject.transform.localScale;

            portalList.Add(portalData);
        }

        // 지면 위 장식 로딩 처리.
        List<GrassData> grassDataList = new List<GrassData>();
        GameObject[] grassObjs = GameObject.FindGameObjectsWithTag("GroundDeco");
        for (int i = 0; i < grassObjs.Length; i++)
        {
            // 지면 위 장식에서 부모가 있으면, 움직이는 장애물이 가지고 있는, 자식 지면 위 장식이란 뜻.
            // 부모가 있으면 protected. 부모가 객체 재생성시 관리) 
            if (grassObjs[i].transform.parent != null)
            {
                continue;
            }
            
            GrassData grassData = new GrassData();
            grassData.patternType = grassObjs[i].GetComponent<DecoManager>().decoration_type;
            grassData.position    = grassObjs[i].transform.position;
            grassData.rotationZ   = grassObjs[i].transform.rotation.eulerAngles.z;
            grassData.scale       = grassObjs[i].transform.localScale;
            grassData.spriteSize  = grassObjs[i].GetComponent<SpriteRenderer>().size;
            
            grassDataList.Add(grassData);
        }
        
        
        LevelData levelData = new LevelData();
        levelData.levelNumber = currentLevel;

        if (seed != null)
        {
            levelData.seedPosition = seed.transform.position;
        }
        else
        {
            levelData.seedPosition = Vector2.one;
            Debug.LogError("씨가 없어요");
        }

        if (avo != null)
        {
            levelData.avocadoPosition = avo.transform.position;

            // A negative x scale means not facing left, which is the inverse of the flip in
            // LoadLevelFromLevelFile.
            if (avo.transform.localScale.x < 0)
            {
                levelData.avocadoSeeingLeft = false;
            }
            else
            {
                levelData.avocadoSeeingLeft = true;
            }
        }
        else
        {
            levelData.avocadoPosition = Vector2.zero;
            Debug.LogError("아보카도 바디가 없어요");
        }

        // Stars map to A, B and C in the order the tag search returns them.
        if (star.Length == 3)
        {
            levelData.star_A_Position = star[0].transform.position;
            levelData.star_B_Position = star[1].transform.position;
            levelData.star_C_Position = star[2].transform.position;
        }
        else
        {
            levelData.star_A_Position = new Vector2(0, 100);
            levelData.star_B_Position = new Vector2(0, 200);
            levelData.star_C_Position = new Vector2(0, 300);
            Debug.LogError("별은 3개 여야 해요");
        }

        levelData.listObstacleData = obstacleList;

        if (hintObj != null)
        {
            levelData.hintData = hintData;
        }

        if (fanList.Count > 0)
        {
            levelData.fanData = fanList;
        }

        if (portalList.Count > 0)
        {
            levelData.portalData = portalList;
        }

        if (grassDataList.Count > 0)
        {
            levelData.grassData = grassDataList;
        }
        
        string toJasonString = JsonUtility.ToJson(levelData);

        return toJasonString;
    }

    /// <summary>
    /// Records progress for a solved level. The best star count goes into an int array at index
    /// GameManager.levelLoaded-1, not at level, so levelLoaded must be at least 1. MAX_SOLVED_LEVEL
    /// only rises. "LevelsSolved" holds a ';'-separated list of levels with no duplicates.
    /// </summary>
    public static void MarkLevelAsSolved(int level) // 해당레벨% 을 풀었을때
    {
        #region 레벨 맞추면, 별 갯수 기록 처리

        int[] starRecord = PlayerPrefsX.GetIntArray(ReferenceBook.STAR_RECORD, 0, 3000);
        int levelPrevStar = starRecord[GameManager.levelLoaded-1];
        
        // The stored count is replaced only by a higher one, so replaying with fewer stars keeps
        // the best.
        if (GameManager.starCount > levelPrevStar)
        {
            starRecord[GameManager.levelLoaded-1] = GameManager.starCount;
        }
       

        PlayerPrefsX.SetIntArray(ReferenceBook.STAR_RECORD, starRecord);

        string levelsSolved = PlayerPrefs.GetString("LevelsSolved");

        int maxLevel = PlayerPrefs.GetInt(ReferenceBook.MAX_SOLVED_LEVEL, 0);
        // MAX_SOLVED_LEVEL only rises here.
        if (level > maxLevel)
        {
            PlayerPrefs.SetInt(ReferenceBook.MAX_SOLVED_LEVEL, level);
        }

        // First solved level: the list becomes just that number, for example "5". PlayerPrefs.Save
        // is called only in this branch.
        if (levelsSolved.Length == 0)
        {
            levelsSolved = level + "";
            PlayerPrefs.SetString("LevelsSolved", levelsSolved);
            Debug.Log(" ___ level : " + level);

            PlayerPrefs.Save();
        }
        else
        {
            StringBuilder str = new StringBuilder(levelsSolved);
            string[]      lvs = str.ToString().Split(';');

            // If the level is already listed, the method returns without changing the list.
            // int.Parse throws on any non-numeric entry.
            foreach (string solvedLevel in lvs)
            {
                if (int.Parse(solvedLevel) == level)
                {
                    return;
                }
            }

            List<int> levelSets = new List<int>();
            foreach (string solvedLevel in lvs)
            {
                levelSets.Add(int.Parse(solvedLevel));
            }

            levelSets.Add(level);

            // The list is re-sorted only when the new level is smaller than the last entry.
            // Example: "2;5" plus 3 becomes "2;3;5", while "2;5" plus 7 is simply appended as
            // "2;5;7".
            if (levelSets[levelSets.Count - 2] > levelSets[levelSets.Count - 1])
            {
                levelSets.Sort();
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < levelSets.Count; i++)
                {
                    if (i == 0)
                    {
                        sb.Append(levelSets[0]);
                    }
                    else
                    {
                        sb.Append(";" + levelSets[i]);
                    }
                }

                PlayerPrefs.SetString("LevelsSolved", sb.ToString());
            }
            else
            {
                str.Append(";" + level.ToString());
                PlayerPrefs.SetString("LevelsSolved", str.ToString());
            }
        }

        #endregion
    }

    /// <summary>
    /// Splits the combined file on ';' and writes chunk i to level file i+1, so the first chunk
    /// becomes level 1. Both branches replace the whole file and differ only in the log message.
    /// </summary>
    public void SeperateLevelFiles() // 통파일에서 낱개로 저장.
    {
        StreamReader reader = new StreamReader(JsonPath());
        String[]     levelTexts = reader.ReadToEnd().Split(';');
        reader.Close();
        for (int i = 0; i < levelTexts.Length; i++)
        {
            string toJasonString = JsonEnterConvert(levelTexts[i].ToCharArray());

            if (!File.Exists(JsonFilesPath(i + 1)))
            {
                Debug.Log(" 레벨 나누기 : " + (i + 1) + "   (새 파일 생성) ");
                File.WriteAllText(JsonFilesPath(i + 1), toJasonString);
            }
            else
            {
                Debug.Log(" 레벨 나누기 : " + (i + 1) + "   (기존 파일에 덮기) ");
                using (StreamWriter jsonFile = new StreamWriter(JsonFilesPath(i + 1), false))
                {
                    jsonFile.Write(toJasonString);
                    jsonFile.Close();
                }
            }
        }
    }

    /// <summary>
    /// Re-serializes levels 1001 to 1130 through LevelData, so fields LevelData lacks are dropped
    /// and missing fields take their defaults. Output goes under Application.dataPath +
    /// "/Resources/Json". Each of these resources must exist, since .text is read without a null
    /// check.
    /// </summary>
    public void ReplaceJson()
    {
        for (int i = 1001; i < 1131; i++)
        {
            TextAsset jsonData = Resources.Load("Json/" + i) as TextAsset;
            string myJsonData = jsonData.text;
            LevelData mLevelData = JsonUtility.FromJson<LevelData>(myJsonData);
            string json = JsonEnterConvert(JsonUtility.ToJson(mLevelData).ToCharArray());
            System.IO.File.WriteAllText(Application.dataPath + "/Resources/Json/" + i + ".json", json);
        }
    }

    /// <summary>
    /// Pretty-prints JSON by scanning characters. Outside strings it adds a newline and indentation
    /// after '{', '[' and ',' and before '}' and ']'. A tab is added or removed at each bracket.
    /// Example: {"a":[1,2]} becomes "\n{\n\t\"a\":[\n\t\t1,\n\t\t2\n\t]\n}".
    /// </summary>
    private string JsonEnterConvert(char[] json)
    {
        StringBuilder jsonBuff = new StringBuilder();

        // Inputs shorter than two characters are returned unformatted.
        if (json == null || json.Length < 2) return (json != null ? new string(json) : null);

        int    i, len      = json.Length;
        char   c;
        string tabStr      = string.Empty;
        // True while outside a string literal. Each unescaped quote flips it, so brackets and
        // commas inside string values are copied unchanged.
        bool   needNewline = true;

        for (i = 0; i < len; i++)
        {
            c = json[i];
            switch (c)
            {
                case '[':
                case '{':
                    jsonBuff.Append(c);
                    if (needNewline)
                    {
                        tabStr += "\t";
                        jsonBuff.Append("\n");
                        jsonBuff.Append(tabStr);
                    }

                    break;

                case ']':
                case '}':
                    if (needNewline)
                    {
                        tabStr = tabStr.Substring(0, tabStr.Length - 1);
                        jsonBuff.Append("\n");
                        jsonBuff.Append(tabStr);
                    }

                    jsonBuff.Append(c);
                    break;

                case '"':
                    // A quote preceded by a backslash is an escaped quote inside a string and does
                    // not flip the state.
                    if (json[i - 1] != '\\')
                    {
                        needNewline = !needNewline;
                    }

                    jsonBuff.Append(c);
                    break;

                case ',':
                    jsonBuff.Append(c);
                    if (needNewline)
                    {
                        jsonBuff.Append("\n");
                        jsonBuff.Append(tabStr);
                    }

                    break;

                default:
                    jsonBuff.Append(c);
                    break;
            }
        }

        // A leading newline is inserted, so every non-empty result starts with "\n".
        if (jsonBuff.Length > 0)
        {
            jsonBuff.Insert(0, "\n");
        }

        return jsonBuff.ToString();
    }

    /// <summary>
    /// Re-serializes the inclusive level range through LevelData and rewrites each level file
    /// indented. Example: 3 to 5 rewrites levels 3, 4 and 5. Each level must exist as a "Json/N"
    /// resource, since its text is read without a check.
    /// </summary>
    public void EditLevels(int startLevel, int endLevel)
    {
        for (int i = startLevel; i <= endLevel; i++)
        {
            Debug.Log("레벨 수정 : " + i);
            //레벨 파일외 클래스에 저장.
            TextAsset jsonData = Resources.Load("Json/" + i) as TextAsset;
            string myJsonData = jsonData.text;
            LevelData mLevelData = JsonUtility.FromJson<LevelData>(myJsonData);

            string toJasonString = JsonUtility.ToJson(mLevelData);

            string toJasonStringFormat = JsonEnterConvert(toJasonString.ToCharArray());
            //파일에 쓰기
            using (StreamWriter jsonFile = new StreamWriter(JsonFilesPath(i), false))
            {
                jsonFile.Write(toJasonStringFormat);
                jsonFile.Close();
            }
        }
    }
}

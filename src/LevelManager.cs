/*
 * Runs the game's top-level loop. It keeps a static Instance for other components, switches among
 * four levels, and each frame turns either the mouse or a Kinect skeleton stream into two players'
 * cursors and skeletons. Kinect input follows a fixed path: FindUserSkeleton picks a tracked
 * skeleton per player, ConvertToWorldSpace re-expresses it relative to the sensed floor, and
 * NormalizeSkeleton rebuilds it around the hip with set segment lengths. A separately smoothed
 * copy of the frame feeds UpdateCursor. Debug keys change the food select mode, toggle mouse mode
 * and overlay screens, and force a level win.
 */
using System.Linq;
using UnityEngine;
using CYLAVEL.Kinect;

public class LevelManager : MonoBehaviour
{
    #region Static
    /// <summary>
    /// Assigned in Awake; other scripts and this class's own debug keys reach the manager through
    /// it.
    /// </summary>
    public static LevelManager Instance;
    #endregion

    #region Exposed Properties
    public bool ChangeTiredLevelBeforeEating = false;

    public Difficulty Difficulty = Difficulty.Medium;
    public FoodSelectMode FoodSelectMode = FoodSelectMode.Tandem;

    /// <summary>
    /// Only x is read: UpdateCursor shifts the shoulder-to-hand offset sideways by it, multiplied
    /// by the hand side (-1 or 1), before scaling.
    /// </summary>
    public Vector3 CursorOffset;
    /// <summary>
    /// Scales the shoulder-to-hand offset before it is clamped to [-1, 1]; at 8, an offset of 0.125
    /// along an axis already reaches the screen edge.
    /// </summary>
    public float CursorExtents = 8;

    /// <summary>
    /// These five values are passed to NuiTransformSmooth every frame; the smoothed result drives
    /// only the cursors, not the skeletons given to the players.
    /// </summary>
    public float KinectSmoothing = 0.4f;
    public float KinectCorrection = 0.75f;
    public float KinectPrediction = 0.25f;
    public float KinectJitterRadius = 1f;
    public float KinectMaxDeviationRadius = 0.5f;

    public Level Level1;
    public Level Level2;
    public Level Level3;
    public Level Level4;

    public Pause Pause;
    public Button MessageBox;

    public Player Player1;
    public Player Player2;

    public EatNow EatNow;
    public Alien Alien;

    public FoodBar FoodBarLeft;
    public FoodBar FoodBarRight;
    public MyPlate MyPlate;
    public Table Table;
    public ExerciseDisplay ExerciseDisplayLeft;
    public ExerciseDisplay ExerciseDisplayRight;

    public XRay XRay;

    public GameObject CreditsScreen;
    public GameObject InstructionsScreen;
    public InstantiateFireworks fireworks;
    public Prompt Prompt;
    public GameObject NutrientLeft;
    public GameObject NutrientRight;
    public Texture2D FoodNameTextureBlank;
    /// <summary>
    /// When true, or when no Kinect was found, the mouse drives a cursor instead of skeleton
    /// tracking; Start sets it from the Kinect result and the M key toggles it.
    /// </summary>
    public bool MouseMode = false;
	#endregion

	#region Private Variables
    /// <summary>
    /// Level started once in Start and then cleared.
    /// </summary>
    private Level m_StartLevel;

    private bool m_Paused = false;
    /// <summary>
    /// True only when CYLAVELKinect.Init returned NoError; gates skeleton polling and the Uninit
    /// call in OnDestroy.
    /// </summary>
    private bool m_Kinected = false;
	
    private Vector3 m_LastValidHand;

    /// <summary>
    /// Skeleton slot index in the Kinect frame for each player, or -1 while that player has no
    /// tracked skeleton.
    /// </summary>
    private int m_UserId1 = -1;
    private int m_UserId2 = -1;

    /// <summary>
    /// Which hand drives each cursor: -1 for left, 1 for right. UpdateCursor keeps the stored value
    /// when neither or both hands are raised.
    /// </summary>
    private int m_Player1Hand;
    private int m_Player2Hand;
    #endregion
	

    // Constructors
    public LevelManager()
    {
        
    }

    // Properties
    public bool Kinected
    {
        get
        {
            return m_Kinected;
        }
    }

    public bool Paused
    {
        get
        {
            return m_Paused;
        }
        set
        {
            m_Paused = value;
        }
    }

    // Functions
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // All four levels and both overlay screens begin hidden.
        Level1.gameObject.SetActive(false);
        Level2.gameObject.SetActive(false);
        Level3.gameObject.SetActive(false);
        Level4.gameObject.SetActive(false);
        CreditsScreen.SetActive(false);
        InstructionsScreen.SetActive(false);
	    m_StartLevel = Level1;
        // A failed Kinect init is not fatal: the game falls back to mouse mode and hides the
        // system cursor.
        Result result = CYLAVELKinect.Init();
        Debug.Log("CYLAVELKinect.Init result = " + result);
        m_Kinected = result == Result.NoError;
        MouseMode = m_Kinected == false;
        // Player 1 starts on the left hand and Player 2 on the right.
        m_Player1Hand = -1;
        m_Player2Hand = 1;
        Player1.Cursor.HandPosition = Vector3.zero;
        Player2.Cursor.HandPosition = Vector3.zero;
        if (m_Kinected == false)
        {
            Screen.showCursor = false;
        }
        if (m_StartLevel != null)
        {
            // Clearing m_StartLevel afterwards means this start happens only once.
            StartLevel(m_StartLevel);
            m_StartLevel = null;
        }
    }

    /// <summary>
    /// Handles at most one debug key per frame, since all the key checks form a single else-if
    /// chain, then sets cursor visibility and feeds either the mouse or the Kinect into the
    /// players.
    /// </summary>
    void Update()
    {
        // update food select mode
        if (Input.GetKeyDown(KeyCode.Alpha3) == true ||
            Input.GetKeyDown(KeyCode.Keypad3) == true)
        {
            FoodSelectMode = FoodSelectMode.Owner;
            Debug.Log("Food Select Mode = " + FoodSelectMode);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4) == true ||
            Input.GetKeyDown(KeyCode.Keypad4) == true)
        {
            FoodSelectMode = FoodSelectMode.Both;
            Debug.Log("Food Select Mode = " + FoodSelectMode);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5) == true ||
            Input.GetKeyDown(KeyCode.Keypad5) == true)
        {
            FoodSelectMode = FoodSelectMode.Either;
            Debug.Log("Food Select Mode = " + FoodSelectMode);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6) == true ||
            Input.GetKeyDown(KeyCode.Keypad6) == true)
        {
            FoodSelectMode = FoodSelectMode.Tandem;
            Debug.Log("Food Select Mode = " + FoodSelectMode);
        }
        else if (Input.GetKeyDown(KeyCode.M) == true)
        {
            MouseMode = !MouseMode;
        }
        // check for "cheats"
        else if ((Input.GetKey(KeyCode.LeftControl) == true || Input.GetKey(KeyCode.RightControl) == true) &&
            Input.GetKeyDown(KeyCode.I) == true)
        {
            // Pause is computed from the screen's state before it is toggled, so opening the
            // screen pauses and closing it unpauses; the credits key below works the same way.
            Instance.Paused = InstructionsScreen.activeInHierarchy == false;
            InstructionsScreen.SetActive(InstructionsScreen.activeInHierarchy == false);
            Debug.Log("Instructions: " + InstructionsScreen.activeInHierarchy);
        }
        else if ((Input.GetKey(KeyCode.LeftControl) == true || Input.GetKey(KeyCode.RightControl) == true) &&
            Input.GetKeyDown(KeyCode.C) == true)
        {
            Instance.Paused = CreditsScreen.activeInHierarchy == false;
            CreditsScreen.SetActive(CreditsScreen.activeInHierarchy == false);
            Debug.Log("Credits: " + CreditsScreen.activeInHierarchy);
        }
        else if ((Input.GetKey(KeyCode.LeftControl) == true || Input.GetKey(KeyCode.RightControl) == true) &&
            Input.GetKeyDown(KeyCode.G) == true)
        {
            Debug.Log("Good Work");
            // Clearing the tired level before winning lets LevelOuttro launch fireworks, which it
            // does only when TiredLevel is 0.
            Instance.Alien.SetTired(0);
            Instance.CurrentLevel.Win();
        }
        else if ((Input.GetKey(KeyCode.LeftControl) == true || Input.GetKey(KeyCode.RightControl) == true) &&
            Input.GetKeyDown(KeyCode.B) == true)
        {
            Instance.CurrentLevel.Win();
            Debug.Log("Bad Fail");
        }

        // When neither condition holds, cursor visibility is left as it was.
        if (MouseMode == true && m_Kinected == true && Paused == false)
        {
            Screen.showCursor = false;
        }
        else if (Paused == true)
        {
            Screen.showCursor = true;
        }
        // One mouse drives one cursor: Player 1's until that player is locked, then Player 2's.
        if (MouseMode == true || m_Kinected == false)
        {
            FoodBarLeft.ShowPlayerActive(true);
            FoodBarRight.ShowPlayerActive(true);

            if (Player1.PlayerLocked == false)
            {
                Player1.Cursor.HandPosition = Input.mousePosition;
            }
            else
            {
                Player2.Cursor.HandPosition = Input.mousePosition;
            }
        }
        else if (m_Kinected == true)
        {
            NuiSkeletonFrame frame;
            // When the fetch fails, both players' skeletons and cursors keep their values for this
            // frame.
            Result result = CYLAVELKinect.NuiSkeletonGetNextFrame(0, out frame);
            if (result == Result.NoError)
            {
                // Smoothing is applied to this separate copy and used only for the cursors; the
                // players' skeletons come from the unsmoothed frame.
                NuiSkeletonFrame inout_frame = new NuiSkeletonFrame(frame);
                NuiSkeletonData data;

                // Each search ignores the other player's slot so both cannot claim one skeleton;
                // Player 2's search runs after m_UserId1 is updated, so it sees this frame's
                // choice for Player 1.
                data = FindUserSkeleton(frame, ref m_UserId1, new int[] { m_UserId2 });
                ConvertToWorldSpace(ref data, frame.vFloorClipPlane);
                // The world skeleton is handed over before NormalizeSkeleton rewrites the same
                // positions relative to the hip.
                Player1.SetWorldSkeleton(data);
                NormalizeSkeleton(ref data, false);
                Player1.SetLocalSkeleton(data);

                data = FindUserSkeleton(frame, ref m_UserId2, new int[] { m_UserId1 });
                ConvertToWorldSpace(ref data, frame.vFloorClipPlane);
                Player2.SetWorldSkeleton(data);
                NormalizeSkeleton(ref data, false);
                Player2.SetLocalSkeleton(data);

                CYLAVELKinect.NuiTransformSmooth(ref inout_frame,
                    new NuiTransformSmoothParameters
                    {
                        Smoothing = KinectSmoothing,
                        Correction = KinectCorrection,
                        Prediction = KinectPrediction,
                        JitterRadius = KinectJitterRadius,
                        MaxDeviationRadius = KinectMaxDeviationRadius
                    });

                // A food bar shows its player as active only while that player has a tracked
                // skeleton.
                FoodBarLeft.ShowPlayerActive(m_UserId1 >= 0);
                FoodBarRight.ShowPlayerActive(m_UserId2 >= 0);

                if (m_UserId1 >= 0)
                {
                    data = inout_frame.SkeletonData[m_UserId1];
                    UpdateCursor(data, ref Player1.Cursor.HandPosition, ref m_Player1Hand);
                }
                if (m_UserId2 >= 0)
                {
                    data = inout_frame.SkeletonData[m_UserId2];
                    UpdateCursor(data, ref Player2.Cursor.HandPosition, ref m_Player2Hand);
                }
            }
        }
    }

    /// <summary>
    /// Cycles Level1 to Level2, Level3, Level4 and back to Level1; when no level is running,
    /// nothing starts.
    /// </summary>
    public void StartNextLevel()
    {
        if (Instance.CurrentLevel is Level1)
        {
            Instance.StartLevel(Instance.Level2);
        }
        else if (Instance.CurrentLevel is Level2)
        {
            Instance.StartLevel(Instance.Level3);
        }
        else if (Instance.CurrentLevel is Level3)
        {
            Instance.StartLevel(Instance.Level4);
        }
        else if (Instance.CurrentLevel is Level4)
        {
            Instance.StartLevel(Instance.Level1);
        }
    }

    void OnDestroy()
    {
        // Uninit is called only when Init succeeded.
        if (m_Kinected)
        {
            CYLAVELKinect.Uninit();
        }
    }

    /// <summary>
    /// Checks the levels in order 1 to 4 and returns the first running one, or null when none is
    /// running.
    /// </summary>
    public Level CurrentLevel
    {
        get
        {
            if (Level1.Running == true)
            {
                return Level1;
            }
            else if (Level2.Running == true)
            {
                return Level2;
            }
            else if (Level3.Running == true)
            {
                return Level3;
            }
            else if (Level4.Running == true)
            {
                return Level4;
            }

            return null;
        }
    }

    /// <summary>
    /// Ends every running level before starting the requested one; a level that is already running
    /// is ended and started again.
    /// </summary>
    public void StartLevel(Level level)
    {
        if (Level1.Running)
        {
            Level1.EndLevel();
        }

        if (Level2.Running)
        {
            Level2.EndLevel();
        }

        if (Level3.Running)
        {
            Level3.EndLevel();
        }

        if (Level4.Running)
        {
            Level4.EndLevel();
        }

        level.StartLevel();
    }

    public void EndLevel(Level level)
    {
        // The Running check makes a repeated call do nothing.
        if (level.Running)
        {
            level.EndLevel();
        }
    }


    /// <summary>
    /// Keeps a player on the same skeleton slot while it stays tracked; otherwise claims the first
    /// tracked slot not in ignoreIds and writes it back through userId. The keep check does not
    /// consult ignoreIds. Example: with slots 0 and 3 tracked, userId -1 and ignoreIds {0}, it
    /// returns slot 3 and sets userId to 3; with nothing tracked it sets userId to -1 and returns a
    /// new empty skeleton.
    /// </summary>
    NuiSkeletonData FindUserSkeleton(NuiSkeletonFrame frame, ref int userId, int[] ignoreIds)
    {
        // check to see if it is the same user
        if (userId >= 0 && frame.SkeletonData[userId].eTrackingState != NuiSkeletonTrackingState.NotTracked)
        {
            return frame.SkeletonData[userId];
        }

        for (int i = 0; i < frame.SkeletonData.Length; ++i)
        {
            if (ignoreIds.Contains(i))
            {
                continue;
            }
            if (frame.SkeletonData[i].eTrackingState != NuiSkeletonTrackingState.NotTracked)
            {
                userId = i;
                return frame.SkeletonData[i];
            }
        }
        userId = -1;
        return new NuiSkeletonData();
    }

    /// <summary>
    /// Rebuilds the skeleton in place, centred on the hip, with every segment set to a fixed
    /// length.
    /// </summary>
    void NormalizeSkeleton(ref NuiSkeletonData data, bool draw)
    {
        // A skeleton with no positions array is left unchanged.
        if (data.SkeletonPositions == null)
        {
            return;
        }
        // The body position is reduced to a unit direction, dropping its distance.
        Vector3 pos = data.Position.Vector3;
        pos.Normalize();
        data.Position.Vector3 = pos;

        // The hip centre is copied before the loop, so its own entry becoming zero partway through
        // does not affect the joints after it.
        Vector3 hipCenter = data.SkeletonPositions[NuiSkeletonPosition.HipCenter].Vector3;
        for (int i = 0; i < data.SkeletonPositions.Length; ++i)
        {
            data.SkeletonPositions[i].X -= hipCenter.x;
            data.SkeletonPositions[i].Y -= hipCenter.y;
            data.SkeletonPositions[i].Z -= hipCenter.z;
        }

        // Each pair is (child joint, parent joint), listed so that every parent is HipCenter or
        // appears as a child earlier; the second loop depends on this order.
        int[] pairs = 
        {
            NuiSkeletonPosition.Spine, NuiSkeletonPosition.HipCenter,
            NuiSkeletonPosition.ShoulderCenter, NuiSkeletonPosition.Spine,
            NuiSkeletonPosition.Head, NuiSkeletonPosition.ShoulderCenter,
            NuiSkeletonPosition.ShoulderLeft, NuiSkeletonPosition.ShoulderCenter,
            NuiSkeletonPosition.ElbowLeft, NuiSkeletonPosition.ShoulderLeft,
            NuiSkeletonPosition.WristLeft, NuiSkeletonPosition.ElbowLeft,
            NuiSkeletonPosition.HandLeft, NuiSkeletonPosition.WristLeft,
            NuiSkeletonPosition.ShoulderRight, NuiSkeletonPosition.ShoulderCenter,
            NuiSkeletonPosition.ElbowRight, NuiSkeletonPosition.ShoulderRight,
            NuiSkeletonPosition.WristRight, NuiSkeletonPosition.ElbowRight,
            NuiSkeletonPosition.HandRight, NuiSkeletonPosition.WristRight,
            NuiSkeletonPosition.HipLeft, NuiSkeletonPosition.HipCenter,
            NuiSkeletonPosition.KneeLeft, NuiSkeletonPosition.HipLeft,
            NuiSkeletonPosition.AnkleLeft, NuiSkeletonPosition.KneeLeft,
            NuiSkeletonPosition.FootLeft, NuiSkeletonPosition.AnkleLeft,
            NuiSkeletonPosition.HipRight, NuiSkeletonPosition.HipCenter,
            NuiSkeletonPosition.KneeRight, NuiSkeletonPosition.HipRight,
            NuiSkeletonPosition.AnkleRight, NuiSkeletonPosition.KneeRight,
            NuiSkeletonPosition.FootRight, NuiSkeletonPosition.AnkleRight,
        };
        // Indexed by joint number, not by pair position: a child's segment length is
        // lengths[child] multiplied by 10.
        float[] lengths = 
        {
            0, 0.25f, 0.51f, 0.3f, 0.24f, 0.37f, 0.39f, 0.09f, 0.24f, 0.37f, 0.39f, 0.09f, 0.2f, 0.42f, 0.36f, 0.09f, 0.2f, 0.42f, 0.36f, 0.09f
        };
        Vector3[] correctedPos = new Vector3[20];
        // All directions are taken from the recentred input before any joint moves.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            Vector3 pos1 = data.SkeletonPositions[pairs[i]].Vector3;
            Vector3 pos2 = data.SkeletonPositions[pairs[i + 1]].Vector3;
            pos = pos1 - pos2;
            pos.Normalize();
            correctedPos[pairs[i]] = pos * lengths[pairs[i]] * 10;
        }
        // Each child is placed at its parent's already-corrected position plus its fixed-length
        // segment, so corrections chain outward: Spine from HipCenter, then ShoulderCenter from
        // the new Spine, then Head from the new ShoulderCenter.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            Vector3 pos2 = data.SkeletonPositions[pairs[i + 1]].Vector3;
            data.SkeletonPositions[pairs[i]].Vector3 = correctedPos[pairs[i]] + pos2;
        }
        if (draw == true)
        {
            // Debug lines are drawn shifted 10 units along z.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Vector3 pos1 = data.SkeletonPositions[pairs[i]].Vector3;
                Vector3 pos2 = data.SkeletonPositions[pairs[i + 1]].Vector3;
                Debug.DrawLine(pos2 + new Vector3(0, 0, 10), pos1 + new Vector3(0, 0, 10), Color.red);
            }
        }
    }

    /// <summary>
    /// Re-expresses the skeleton in a frame whose origin lies on the sensed floor plane and whose
    /// up axis is the floor normal, so y becomes height above that plane.
    /// </summary>
    void ConvertToWorldSpace(ref NuiSkeletonData data, CYLAVEL.Kinect.Vector4 floorClip)
    {
        if (data.SkeletonPositions == null)
        {
            return;
        }
        Vector3 floor = new Vector3(floorClip.X, floorClip.Y, floorClip.Z);
        // A zero plane normal means no floor was reported; the normal then defaults to up.
        if (floor == Vector3.zero)
        {
            floor = Vector3.up;
        }
        Vector3 forward = -Vector3.forward;
        // For a unit normal n and the plane n·p + W = 0, the point -W·n is the point on the floor
        // nearest the sensor origin.
        Vector3 floorPos = floor * -floorClip.W;
        // The two cross products make right and forward perpendicular to the floor normal and to
        // each other, starting from the -z direction.
        Vector3 right = Vector3.Cross(floor, forward);
        right.Normalize();
        forward = Vector3.Cross(right, floor);
        forward.Normalize();

        // A temporary GameObject turned with LookAt yields the world-to-floor matrix; Destroy only
        // schedules removal, and the matrix has already been copied out.
        GameObject go = new GameObject();
        go.transform.position = floorPos;
        go.transform.LookAt(floorPos + forward, floor);
        Matrix4x4 m = go.transform.worldToLocalMatrix;
        Destroy(go);
        floorPos = m.MultiplyPoint3x4(floorPos);

        Vector3 pos = new Vector3(data.Position.X, data.Position.Y, data.Position.Z);
        pos = m.MultiplyPoint(pos);
        data.Position.X = pos.x;
        data.Position.Y = pos.y;
        data.Position.Z = pos.z;

        // Every joint goes through the same matrix as the body position.
        for (int i = 0; i < data.SkeletonPositions.Length; ++i)
        {
            pos = new Vector3(data.SkeletonPositions[i].X, data.SkeletonPositions[i].Y, data.SkeletonPositions[i].Z);
            pos = m.MultiplyPoint(pos);
            data.SkeletonPositions[i].X = pos.x;
            data.SkeletonPositions[i].Y = pos.y;
            data.SkeletonPositions[i].Z = pos.z;
        }
    }

    /// <summary>
    /// Maps the chosen hand's offset from its shoulder to screen pixels. Returns false, leaving
    /// hand and side untouched, when the skeleton is not tracked.
    /// </summary>
    private bool UpdateCursor(NuiSkeletonData data, ref Vector2 hand, ref int side)
    {
        if (data.eTrackingState != NuiSkeletonTrackingState.NotTracked)
        {
            Vector3 vec = data.SkeletonPositions[NuiSkeletonPosition.ShoulderRight].Vector3 -
                    data.SkeletonPositions[NuiSkeletonPosition.ShoulderLeft].Vector3;
            Vector3 neck = data.SkeletonPositions[NuiSkeletonPosition.Head].Vector3 -
                    data.SkeletonPositions[NuiSkeletonPosition.ShoulderCenter].Vector3;
            vec.Normalize();
            neck.Normalize();
            // A hand whose joint or matching shoulder is untracked stays at the origin.
            Vector3 leftHand = Vector3.zero;
            Vector3 rightHand = Vector3.zero;
            Vector3 hip = data.SkeletonPositions[NuiSkeletonPosition.HipCenter].Vector3;
            if (data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderRight] != NuiSkeletonPositionTrackingState.NotTracked &&
                data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandRight] != NuiSkeletonPositionTrackingState.NotTracked)
            {
                rightHand = data.SkeletonPositions[NuiSkeletonPosition.HandRight].Vector3;
            }
            if (data.eSkeletonPositionTrackingState[NuiSkeletonPosition.ShoulderLeft] != NuiSkeletonPositionTrackingState.NotTracked &&
                data.eSkeletonPositionTrackingState[NuiSkeletonPosition.HandLeft] != NuiSkeletonPositionTrackingState.NotTracked)
            {
                leftHand = data.SkeletonPositions[NuiSkeletonPosition.HandLeft].Vector3;
            }
            // A hand counts as raised when it lies above the hip centre along the shoulder-to-head
            // direction.
            bool leftPointing = Vector3.Dot(leftHand - hip, neck) > 0;
            bool rightPointing = Vector3.Dot(rightHand - hip, neck) > 0;
            Vector3 pos;

            // Exactly one raised hand switches the cursor to it and stores that side; with both or
            // neither raised, the stored side picks the hand.
            if (leftPointing == true && rightPointing == false)
            {
                pos = leftHand;
                side = -1;
            }
            else if (rightPointing == true && leftPointing == false)
            {
                pos = rightHand;
                side = 1;
            }
            else if (side == -1)
            {
                pos = leftHand;
            }
            else
            {
                pos = rightHand;
            }

            Vector3 shoulder;
            if (side == -1)
            {
                shoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderLeft].Vector3;
            }
            else
            {
                shoulder = data.SkeletonPositions[NuiSkeletonPosition.ShoulderRight].Vector3;
            }
            Debug.DrawLine(shoulder + new Vector3(0, 0, 10), pos + new Vector3(0, 0, 10), Color.green);

            // Worked example with CursorOffset.x 0 and CursorExtents 8: an offset of (0.05, 0.2)
            // scales to (0.4, 1.6), clamps to (0.4, 1), maps to (0.7, 1), and on a 1920x1080
            // screen lands at (1344, 1080).
            pos -= shoulder;
            pos.x += side * CursorOffset.x;
            pos.x *= CursorExtents;
            pos.y *= CursorExtents;
            pos.x = Mathf.Clamp(pos.x, -1, 1);
            pos.y = Mathf.Clamp(pos.y, -1, 1);

            pos.x = (pos.x + 1) * 0.5f;
            pos.y = (pos.y + 1) * 0.5f;
            // Pixel coordinates are truncated to whole numbers.
            hand.x = (int)(pos.x * Screen.width);
            hand.y = (int)(pos.y * Screen.height);
            return true;
        }
        return false;
    }
}

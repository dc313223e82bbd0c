/*
 * Drives one mouse that up to four players steer together and that carries cheese through a
 * two-stage button game. Update sums every player's stick into one velocity, then advances a state
 * machine kept in bIsPickingUp and bIsHoldingCheese. Touching a pickable cheese starts a pickup in
 * which presses of one random button are counted from every pad. Reaching PICKUP_NUM freezes input
 * for a second before holding begins, and holding lasts while a random player keeps pressing the
 * shown button. Wrong presses drain the bar and can call GameController.StartDizzy; when the bar
 * empties the cheese reappears at the mouse.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour 
{
    /// <summary>
    /// Number of counted presses needed to finish a pickup; the 40 here is replaced in Start by a
    /// value scaled to the player count.
    /// </summary>
    private int PICKUP_NUM = 40;
    private enum Button
    {
        A,
        B,
        X,
        Y,
        NUM_BUTTONS
    }

    // Public Gameplay Properties
    public int iFailuresForDizzy;
    public float fSpeed;
    /// <summary>
    /// Static, so the value is shared by every PlayerController; Start resets it to 5 and each
    /// successful hold press refills fHoldingBar to it.
    /// </summary>
    public static float INITIAL_HOLDING_BAR = 5.0f;
    public bool bIsHoldingCheese;
    public bool bIsPickingUp;
    public bool bShowingButton;
    public bool bShowingPlayer;
    // Prefabs
    public GameObject glowSquarePrefab;
    public GameObject glowCirclePrefab;
    public GameObject glowTrianglePrefab;
    public GameObject glowStarPrefab;
    public GameObject glowHeartPrefab;
    public GameObject p1NoPrefab;
    public GameObject p2NoPrefab;
    public GameObject p3NoPrefab;
    public GameObject p4NoPrefab;
    /// <summary>
    /// Markers spawned for players who pressed wrongly while holding; they are destroyed when those
    /// failures trigger a dizzy spell.
    /// </summary>
    private List<GameObject> lNaughtyPlayers;

    // Gameplay Properties
    public GameObject gHeldCheese;
    private GameObject gGlowingHole;
    /// <summary>
    /// The button and the player (1-based) that must match for a holding press to succeed; both are
    /// re-rolled after every success.
    /// </summary>
    private Button iRandomButton;
    private int iRandomPlayer;
    private int iPickUpPress;
    /// <summary>
    /// Seconds left before the held cheese is dropped; it counts down in Holding and loses 0.3 per
    /// wrong press.
    /// </summary>
    public float fHoldingBar;

    // Visuals
    public bool bFacingRight;
    private Animator cAnimator;
    private SpriteRenderer cSpriteRenderer;
    private Sprite[] oMousePickUp;
    private int iFailureCount;
    /// <summary>
    /// Set during the one-second pause between finishing a pickup and BeginHolding, so Update
    /// neither moves nor re-runs PickUp meanwhile.
    /// </summary>
    private bool bInputDisabled;
    private GameController gc;

    public GameObject gArrow1;
    public GameObject gArrow2;
    public GameObject gArrow3;
    public GameObject gArrow4;

	private void Start () 
    {
        cAnimator = GetComponent<Animator>();
        cSpriteRenderer = GetComponent<SpriteRenderer>();
        lNaughtyPlayers = new List<GameObject>();
        oMousePickUp = Resources.LoadAll<Sprite>("Textures/mouse_front_pickup");
        bFacingRight = true;
        bInputDisabled = false;
        iFailureCount = 0;
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        // Pickup effort scales with the number of players: 4 players need 40 presses, 2 need 20, 1
        // needs 10; the cast truncates any fraction.
        PICKUP_NUM = (int)(40.0f * gc.GetNumPlayers() / 4.0f);
        INITIAL_HOLDING_BAR = 5.0f;
	}
	
	private void Update () 
    {
        if (!bInputDisabled)
        {
            GetMovementInputs();

            // Only one state step runs per frame. Leaving the cheese is checked before PickUp, so
            // a pickup in progress is cancelled as soon as the mouse stops touching a pickable
            // cheese.
            if (bIsHoldingCheese)
            {
                Holding();
            }
            else if (bIsPickingUp && !IsCollidingCheese())
            {
                EndPickUp();
            }
            else if (bIsPickingUp)
            {
                PickUp();
            }
            else if (!bIsHoldingCheese && !bIsPickingUp && IsCollidingCheese())
            {
                // An idle mouse touching a pickable cheese starts a pickup; the counting in PickUp
                // begins on the next frame.
                BeginPickUp();
            }
        }
	}


    //------------------------------------------
    //
    // NAME: GetMovementInputs
    // DESC: function to move the mouse around
    // OUT:  void
    //
    //------------------------------------------
    private void GetMovementInputs()
    {
        // vDirectional accumulates the sum of all four sticks for movement, while vDirectional2
        // holds only the current player's stick for that player's arrow.
        Vector2 vDirectional = Vector2.zero;
        Vector2 vDirectional2 = Vector2.zero;

        float distance = 1.5f;
        Vector3 offset = new Vector3(0, 0.8f, 0);

        vDirectional += new Vector2(Input.GetAxis(Controls.POneHorizontalAxis), Input.GetAxis(Controls.POneVerticalAxis));

        vDirectional2 = new Vector2(Input.GetAxis(Controls.POneHorizontalAxis), Input.GetAxis(Controls.POneVerticalAxis));

        // Sticks under 0.1 in magnitude hide the arrow, acting as a dead zone for the indicator
        // only; the small input still counts toward movement.
        if (vDirectional2.magnitude < 0.1f)
        {
            gArrow1.SetActive(false);
        }
        else
        {
            gArrow1.SetActive(true);
            Vector3 rotation = gArrow1.transform.eulerAngles;
            // Vector3.Angle returns an unsigned 0 to 180 degrees from +x, so the y sign restores
            // direction: a stick at (0, -1) gives 90 * -1 = -90. j negates only the sprite
            // rotation while facing left; the placement angle below stays unmirrored.
            float i = vDirectional2.y < 0 ? -1.0f : 1.0f;
            float j = bFacingRight ? 1.0f : -1.0f;
            rotation.z = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i * j;
            float angle = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i;
            gArrow1.transform.eulerAngles = rotation;

            // The arrow orbits 1.5 units from a point 0.8 above the mouse: a stick pushed straight
            // right puts it at (1.5, 0.8) relative to the mouse.
            gArrow1.transform.position = transform.position + offset
                                       + distance * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
            
        }

        // Same sum-then-arrow step for player two, then three and four below.
        vDirectional += new Vector2(Input.GetAxis(Controls.PTwoHorizontalAxis), Input.GetAxis(Controls.PTwoVerticalAxis));
        vDirectional2 = new Vector2(Input.GetAxis(Controls.PTwoHorizontalAxis), Input.GetAxis(Controls.PTwoVerticalAxis));

        if (vDirectional2.magnitude < 0.1f)
        {
            gArrow2.SetActive(false);
        }
        else
        {
            gArrow2.SetActive(true);
            Vector3 rotation = gArrow1.transform.eulerAngles;
            float i = vDirectional2.y < 0 ? -1.0f : 1.0f;
            float j = bFacingRight ? 1.0f : -1.0f;
            rotation.z = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i * j;
            float angle = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i;
            gArrow2.transform.eulerAngles = rotation;

            gArrow2.transform.position = transform.position + offset
                                       + distance * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        } 

        vDirectional += new Vector2(Input.GetAxis(Controls.PThreeHorizontalAxis), Input.GetAxis(Controls.PThreeVerticalAxis));
        vDirectional2 = new Vector2(Input.GetAxis(Controls.PThreeHorizontalAxis), Input.GetAxis(Controls.PThreeVerticalAxis));

        if (vDirectional2.magnitude < 0.1f)
        {
            gArrow3.SetActive(false);
        }
        else
        {
            gArrow3.SetActive(true);
            Vector3 rotation = gArrow1.transform.eulerAngles;
            float i = vDirectional2.y < 0 ? -1.0f : 1.0f;
            float j = bFacingRight ? 1.0f : -1.0f;
            rotation.z = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i * j;
            float angle = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i;
            gArrow3.transform.eulerAngles = rotation;

            gArrow3.transform.position = transform.position + offset
                                       + distance * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        }


        vDirectional += new Vector2(Input.GetAxis(Controls.PFourHorizontalAxis), Input.GetAxis(Controls.PFourVerticalAxis));
        vDirectional2 = new Vector2(Input.GetAxis(Controls.PFourHorizontalAxis), Input.GetAxis(Controls.PFourVerticalAxis));

        if (vDirectional2.magnitude < 0.1f)
        {
            gArrow4.SetActive(false);
        }
        else
        {
            gArrow4.SetActive(true);
            Vector3 rotation = gArrow1.transform.eulerAngles;
            float i = vDirectional2.y < 0 ? -1.0f : 1.0f;
            float j = bFacingRight ? 1.0f : -1.0f;
            rotation.z = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i * j;
            float angle = Vector3.Angle(new Vector3(1, 0, 0), vDirectional2) * i;
            gArrow4.transform.eulerAngles = rotation;

            gArrow4.transform.position = transform.position + offset
                                       + distance * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0);
        }

        // Speed grows with the square root of the summed stick length, so agreeing players add
        // speed with diminishing effect. Two full sticks right sum to (2, 0), giving magnitude 2
        // and factor about 1.41. Opposing sticks cancel to zero and stop the mouse.
        float vMagnitude = Mathf.Sqrt(vDirectional.magnitude);
        vDirectional.Normalize();
        // While GameController reports dizzy, the whole velocity is negated, reversing everyone's
        // controls.
        int isDizzy = GameObject.Find("GameController").GetComponent<GameController>().IsDizzy() ? -1 : 1;
        // Multiplying by 4 / player count balances for fewer sticks: with 2 players the factor is
        // 2, so the two full sticks right above give about 2.83 * fSpeed along x.
        Vector2 trueDirectional = 
            vDirectional * vMagnitude * fSpeed 
                * 4 / GameObject.Find("GameController").GetComponent<GameController>().GetNumPlayers() * isDizzy; 
        // Only the velocity component pushing further out of the play area (x beyond ±9, y above
        // 4.5 or below -5) is zeroed, so the mouse can still slide along an edge or move back in.
        if (trueDirectional.x > 0 && transform.position.x >= 9.0f)
        {
            trueDirectional.x = 0.0f;
        }
        if (trueDirectional.x < 0 && transform.position.x <= -9.0f)
        {
            trueDirectional.x = 0.0f;
        }
        if (trueDirectional.y > 0 && transform.position.y >= 4.5f)
        {
            trueDirectional.y = 0.0f;
        }
        if (trueDirectional.y < 0 && transform.position.y <= -5.0f)
        {
            trueDirectional.y = 0.0f;
        }
        GetComponent<Rigidbody2D>().velocity = trueDirectional;

        // Uses the normalized direction, so a zero input leaves the facing unchanged.
        if (vDirectional.x > 0.0f && !bFacingRight)
        {
            FlipSprite();
        }
        else if (vDirectional.x < 0.0f && bFacingRight)
        {
            FlipSprite();
        }
        
        // Walking reflects whether there is any summed input at all, not whether the mouse
        // actually moved after edge clamping.
        cAnimator.SetBool("Walking", vMagnitude != 0.0f);
    }


    //------------------------------------------
    //
    // NAME: FlipSprite
    // DESC: function to flip the sprite
    // OUT:  void
    //
    //------------------------------------------
    private void FlipSprite()
    {


        // Facing is stored as the sign of the x scale; the mouse and each direct child are
        // mirrored so attached objects flip with it.
        bFacingRight = !bFacingRight;
        
        Vector3 newScale = transform.localScale;
        newScale.x *= -1;
        transform.localScale = newScale;
        
        foreach ( Transform child in transform )
        {
            newScale = child.localScale;
            newScale.x *= -1;
            child.localScale = newScale;
        }
        
    }


    //------------------------------------------
    //
    // NAME: SetRandomButton
    // DESC: sets a random button for shortpress
    // OUT:  void
    //
    //------------------------------------------
    private void SetRandomButton()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks 1 to 4, one per
        // button.
        int random = Random.Range(1, 5);
        switch (random)
        {
            case(1):
                iRandomButton = Button.A;
                break;
            case(2):
                iRandomButton = Button.B;
                break;
            case(3):
                iRandomButton = Button.X;
                break;
            case(4):
                iRandomButton = Button.Y;
                break;
        }
        ShowButton();
    }

    private void SetRandomPlayer()
    {
        GameController gc = GameObject.Find("GameController").GetComponent<GameController>();
        // Gives a 1-based player number from 1 to the player count, matching the player numbers
        // passed to ExecuteHoldingInput.
        iRandomPlayer = Random.Range(0, gc.GetNumPlayers()) + 1;
        ShowRandomPlayer();
    }


    //------------------------------------------
    //
    // NAME: ShowButton
    // DESC: displays button to press during start
    // OUT:  void
    //
    //------------------------------------------
    private void ShowButton()
    {
        string path = string.Empty;
        switch (iRandomButton)
        {
            case (Button.A):
                path = "Prefabs/button_a";
                break;
            case (Button.B):
                path = "Prefabs/button_b";
                break;
            case (Button.X):
                path = "Prefabs/button_x";
                break;
            case (Button.Y):
                path = "Prefabs/button_y";
                break;
        }
        Vector3 offset = new Vector3(0.0f, 1.6f, 0.0f);
        // The prompt is parented to the mouse so it travels with it until destroyed.
        GameObject button = Instantiate(Resources.Load(path), transform.position + offset, Quaternion.identity) as GameObject;
        button.transform.parent = transform;
        bShowingButton = true;
    }


    //------------------------------------------
    //
    // NAME: ShowRandomPlayer
    // DESC: displays random player to press button to stop
    // OUT:  void
    //
    //------------------------------------------
    private void ShowRandomPlayer()
    {
        string path = string.Empty;
        switch (iRandomPlayer)
        {
            case (1):
                path = "Prefabs/p1";
                break;
            case (2):
                path = "Prefabs/p2";
                break;
            case (3):
                path = "Prefabs/p3";
                break;
            case (4):
                path = "Prefabs/p4";
                break;
        }
        Vector3 offset = new Vector3(0.0f, 2.0f, 0.0f);
        GameObject button = Instantiate(Resources.Load(path), transform.position + offset, Quaternion.identity) as GameObject;
        button.transform.parent = transform;
        bShowingButton = true;
    }


    //------------------------------------------
    //
    // NAME: ShowEveryone
    // DESC: displays a prompt for everyone to press the button
    // OUT:  void
    //
    //------------------------------------------
    private void ShowEveryone()
    {
        Vector3 offset = new Vector3(0.0f, 2.0f, 0.0f);
        GameObject button = Instantiate(Resources.Load("Prefabs/everyone"), transform.position + offset, Quaternion.identity) as GameObject;
        button.transform.parent = transform;
    }


    //------------------------------------------
    //
    // NAME: DestroyButtonShown
    // DESC: destroys buttons currently displayed
    // OUT:  void
    //
    //------------------------------------------
    private void DestroyButtonShown()
    {
        // Removes every object tagged Button in the scene, not just those under this mouse.
        foreach(GameObject gButton in GameObject.FindGameObjectsWithTag("Button"))
        {
            Destroy(gButton.gameObject);
        }
    }


    //------------------------------------------
    //
    // NAME: DestroyPlayerShown
    // DESC: destroys players currently displayed 
    // OUT:  void
    //
    //------------------------------------------
    private void DestroyPlayerShown()
    {
        foreach (GameObject gPButton in GameObject.FindGameObjectsWithTag("PlayerButton"))
        {
            Destroy(gPButton.gameObject);
        }
    }

    // NAME: IsCollidingCheese
    // DESC: checks to see if the player is colliding with a cheese
    // OUT:  bool
    private bool IsCollidingCheese()
    {
        // True when any tagged cheese reports both touching the player and being pickable; each
        // Cheese-tagged object is expected to carry a Cheese component.
        GameObject[] cheeses = GameObject.FindGameObjectsWithTag("Cheese");
        foreach(GameObject cheese in cheeses)
        {
            if (cheese.GetComponent<Cheese>().IsCollidingWithPlayer() && cheese.GetComponent<Cheese>().CanBePickedUp())
            {
                return true;
            }
        }
        return false;
    }


    //------------------------------------------
    //
    // NAME: DetectClosestCheese
    // DESC: function to find the closest cheese to the mouse
    // OUT:  GameObject
    //
    //------------------------------------------
    private GameObject DetectClosestCheese()
    {
        // Starts from the object named Cheese and a 1000-unit cap, so if no pickable cheese is
        // nearer, that named object is returned.
        float fClosestCheeseDist = 1000.0f;
        GameObject gClosestCheese = GameObject.Find("Cheese");
        GameObject[] cheeses = GameObject.FindGameObjectsWithTag("Cheese");
        for (int i = 0; i < cheeses.Length; ++i )
        {
            // Positions are converted to Vector2, so depth is ignored in the distance.
            float fDistance = GetDistance(transform.position, cheeses[i].transform.position);
            if (cheeses[i].GetComponent<Cheese>().CanBePickedUp() && fDistance < fClosestCheeseDist)
            {
                fClosestCheeseDist = fDistance;
                gClosestCheese = cheeses[i];
            }
        }

        return gClosestCheese;
    }


    //------------------------------------------
    //
    // NAME: GetDistance
    // DESC: gets the distance between two points
    // OUT:  float
    //
    //------------------------------------------
    private float GetDistance(Vector2 v1, Vector2 v2)
    {
        // Plain Euclidean distance in the XY plane; for (0,0) and (3,4) it returns 5.
        return Mathf.Sqrt(((v2.x - v1.x) * (v2.x - v1.x)) + ((v2.y - v1.y) * (v2.y - v1.y)));
    }


    //------------------------------------------
    //
    // NAME: BeginPickUp
    // DESC: begins pickup animation/functionality
    // OUT:  void
    //
    //------------------------------------------
    private void BeginPickUp()
    {
        // Resets the press count and shows the everyone prompt plus one random button; Update then
        // calls PickUp each frame while the cheese is still touched.
        iPickUpPress = 0;
        bIsPickingUp = true;
        ShowEveryone();
        SetRandomButton();
        Debug.Log("Now Picking up!");
    }


    //------------------------------------------
    //
    // NAME: EndPickUp
    // DESC: stops pickup animation/functionality
    // OUT:  void
    //
    //------------------------------------------
    private void EndPickUp()
    {
        // Cancels a pickup without a cheese being taken; the press count is cleared on the next
        // BeginPickUp.
        cAnimator.SetBool("PickingUp", false);
        bIsPickingUp = false;
        DestroyButtonShown();
    }


    //------------------------------------------
    //
    // NAME: PickUp
    // DESC: wiggle n jiggle functionality
    // OUT:  void
    //
    //------------------------------------------
    private void PickUp()
    {
        // Each pad adds at most one press per frame for the required button, via GetKeyDown. Space
        // is accepted as pad one's press whatever button is shown.
        switch (iRandomButton)
        {
            case Button.A:
                if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Space))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick2Button0))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick3Button0))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick4Button0))
                    iPickUpPress++;
                break;
            case Button.B:
                if (Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Space))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick2Button1))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick3Button1))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick4Button1))
                    iPickUpPress++;
                break;
            case Button.X:
                if (Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Space))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick2Button2))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick3Button2))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick4Button2))
                    iPickUpPress++;
                break;
            case Button.Y:
                if (Input.GetKeyDown(KeyCode.Joystick1Button3) || Input.GetKeyDown(KeyCode.Space))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick2Button3))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick3Button3))
                    iPickUpPress++;
                if (Input.GetKeyDown(KeyCode.Joystick4Button3))
                    iPickUpPress++;
                break;
        }

        if (iPickUpPress > 0)
        {
            cAnimator.SetBool("PickingUp", true);
        }

        cAnimator.SetInteger("PickingUpProgress", iPickUpPress);
        // DisableInput stops Update from calling PickUp again, so BeginHolding is scheduled only
        // once; the one-second delay is the pause before holding starts.
        if (iPickUpPress >= PICKUP_NUM)
        {
            Debug.Log("Begin holding");
            DisableInput();
            Invoke("BeginHolding", 1.0f);
        }
    }


    //------------------------------------------
    //
    // NAME: DisableInput
    // DESC: disables input
    // OUT:  void
    //
    //------------------------------------------
    private void DisableInput()
    {
        // Stops the mouse and clears all prompts before input is ignored; BeginHolding is what
        // clears bInputDisabled again.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        DestroyButtonShown();
        DestroyPlayerShown();
        bInputDisabled = true;
    }


    //------------------------------------------
    //
    // NAME: BeginHolding
    // DESC: begins holding the cheese
    // OUT:  void
    //
    //------------------------------------------
    private void BeginHolding()
    {
        // Ends the pickup and enters holding: the bar is filled, the nearest pickable cheese is
        // hidden and marked with a glowing hole, and the first button and player pair is chosen.
        cAnimator.SetBool("PickingUp", false);
        cAnimator.SetBool("HoldingCheese", true);
        bInputDisabled = false;
        bIsPickingUp = false;
        bIsHoldingCheese = true;
        fHoldingBar = INITIAL_HOLDING_BAR;
        gHeldCheese = DetectClosestCheese();
        // A deactivated cheese is skipped by FindGameObjectsWithTag, so it drops out of later
        // collision and closest-cheese searches until EndHolding reactivates it.
        gHeldCheese.SetActive(false);
        gGlowingHole = GlowHole(gHeldCheese);
        SetRandomButton();
        SetRandomPlayer();
    }

    //------------------------------------------
    //
    // NAME: Holding
    // DESC: controls the holding animation
    // OUT:  void
    //
    //------------------------------------------
    private void Holding()
    {
        // With the default 5, holding ends after 5 seconds without a correct press.
        fHoldingBar -= Time.deltaTime;

        // EndHolding clears the holding flag, but the button checks below still run for this
        // frame.
        if (fHoldingBar < 0.0f)
        {
            EndHolding();
        }

        // Check for button presses
        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            // Joystick n reports as player n, and its buttons 0 to 3 map to A, B, X and Y; every
            // press is judged by ExecuteHoldingInput.
            ExecuteHoldingInput(Button.A, 1);
        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
            ExecuteHoldingInput(Button.B, 1);
        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button2))
        {
            ExecuteHoldingInput(Button.X, 1);
        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button3))
        {
            ExecuteHoldingInput(Button.Y, 1);
        }
        //------------------------------------
        if (Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            ExecuteHoldingInput(Button.A, 2);
        }
        if (Input.GetKeyDown(KeyCode.Joystick2Button1))
        {
            ExecuteHoldingInput(Button.B, 2);
        }
        if (Input.GetKeyDown(KeyCode.Joystick2Button2))
        {
            ExecuteHoldingInput(Button.X, 2);
        }
        if (Input.GetKeyDown(KeyCode.Joystick2Button3))
        {
            ExecuteHoldingInput(Button.Y, 2);
        }
        //------------------------------------
        if (Input.GetKeyDown(KeyCode.Joystick3Button0))
        {
            ExecuteHoldingInput(Button.A, 3);
        }
        if (Input.GetKeyDown(KeyCode.Joystick3Button1))
        {
            ExecuteHoldingInput(Button.B, 3);
        }
        if (Input.GetKeyDown(KeyCode.Joystick3Button2))
        {
            ExecuteHoldingInput(Button.X, 3);
        }
        if (Input.GetKeyDown(KeyCode.Joystick3Button3))
        {
            ExecuteHoldingInput(Button.Y, 3);
        }
        if (Input.GetKeyDown(KeyCode.Joystick4Button0))
        {
            ExecuteHoldingInput(Button.A, 4);
        }
        if (Input.GetKeyDown(KeyCode.Joystick4Button1))
        {
            ExecuteHoldingInput(Button.B, 4);
        }
        if (Input.GetKeyDown(KeyCode.Joystick4Button2))
        {
            ExecuteHoldingInput(Button.X, 4);
        }
        if (Input.GetKeyDown(KeyCode.Joystick4Button3))
        {
            ExecuteHoldingInput(Button.Y, 4);
        }
        // No need for failure because you can only press specific buttons anyway
    }


    //------------------------------------------
    //
    // NAME: EndHolding
    // DESC: ends the holding events
    // OUT:  void
    //
    //------------------------------------------
    private void EndHolding()
    {
        // Drops the cheese where the mouse stands and makes it pickable again, then removes the
        // prompts and the glow.
        bIsHoldingCheese = false;
        cAnimator.SetBool("HoldingCheese", false);
        gHeldCheese.transform.position = gameObject.transform.position;
        gHeldCheese.SetActive(true);
        DestroyButtonShown();
        DestroyPlayerShown();
        if(gGlowingHole != null)
            Destroy(gGlowingHole);
    }


    //------------------------------------------
    //
    // NAME: ExecuteHoldingInput
    // DESC: calculates whether the input correct or not
    // OUT:  void
    //
    //------------------------------------------
    private void ExecuteHoldingInput(Button button, int player)
    {
        // Success needs both the right button and the right pad; success refills the bar and rolls
        // a new pair.
        if (button == iRandomButton && player == iRandomPlayer)
        {
            Debug.Log("Successful press!");
            fHoldingBar = INITIAL_HOLDING_BAR;
            DestroyPlayerShown();
            DestroyButtonShown();
            SetRandomButton();
            SetRandomPlayer();
        }
        else
        {
            // Each wrong press costs 0.3 seconds of holding time, so three mistakes cost 0.9.
            fHoldingBar -= 0.3f;
            Debug.Log("Press failed");
            // Failures are counted, and marked with a player marker, only while not dizzy.
            if (!gc.IsDizzy())
            {
                iFailureCount++;
                if (player == 1)
                {
                    lNaughtyPlayers.Add(Instantiate(p1NoPrefab));
                }
                else if (player == 2) 
                {
                    lNaughtyPlayers.Add(Instantiate(p2NoPrefab));
                }
                else if (player == 3) 
                {
                    lNaughtyPlayers.Add(Instantiate(p3NoPrefab));
                }
                else if (player == 4) 
                {
                    lNaughtyPlayers.Add(Instantiate(p4NoPrefab));
                }
            }
            // On reaching iFailuresForDizzy, dizziness starts if it is not already on, and the
            // count restarts from zero either way.
            if (iFailureCount >= iFailuresForDizzy)
            {
                if (!gc.IsDizzy())
                {
                    gc.StartDizzy();
                    foreach (GameObject gNaughty in lNaughtyPlayers)
                    {
                        Destroy(gNaughty);
                    }
                }
                iFailureCount = 0;
            }
        }
    }


    //------------------------------------------
    //
    // NAME: GlowHole
    // DESC: instantiate's the holes for the pressable cheeses
    // OUT:  GameObject
    //
    //------------------------------------------
    private GameObject GlowHole(GameObject cheese)
    {
        GameObject gGlow = null;
        // The glow shape is chosen by substring of the cheese's name, checked in this order; any
        // name without circle, triangle, star or heart gets the square glow.
        if (cheese.transform.name.Contains("circle"))
        {
            gGlow = GameObject.Instantiate(glowCirclePrefab);
        }
        else if (cheese.transform.name.Contains("triangle"))
        {
            gGlow = GameObject.Instantiate(glowTrianglePrefab);
        }
        else if (cheese.transform.name.Contains("star"))
        {
            gGlow = GameObject.Instantiate(glowStarPrefab);
        }
        else if (cheese.transform.name.Contains("heart"))
        {
            gGlow = GameObject.Instantiate(glowHeartPrefab);
        }
        else
        {
            gGlow = GameObject.Instantiate(glowSquarePrefab);
        }
        // The glow's AlphaPulse is started with these arguments before it is returned.
        gGlow.GetComponent<AlphaPulse>().Pulse(3.0f, true, 0.5f, 0.75f);
        return gGlow;
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Touching anything tagged Danger starts dizziness unless it is already active.
        if (!gc.IsDizzy() && coll.gameObject.tag == "Danger")
        {
            gc.StartDizzy();
        }
    }
}

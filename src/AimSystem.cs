/*
 * Runs the gun aiming mode. startup picks the gun model from the equipped "GN" item and sets up
 * animations, neutral tilt, DPI, sensitivity and bullet power. startAim sets aimIsStart, which
 * gunFire requires before it will shoot. OnPress sends a press or release to gunReady or gunFire,
 * depending on the control type. Update advances the cooldown and countdown timers, shrinks the
 * countdown circle, and turns camObject toward a target angle taken from touch drag or tilt, with
 * a small sway and a ±75 degree clamp. gunFire spawns a bullet at firePoint with the camera's
 * rotation.
 */
using UnityEngine;

/// <summary>
/// 캐릭터 소서는 움직일수 있으나 아크는 거의 움직이지 않도록..
/// character could rotate but arm-object should't more rotate almostly.
/// ver 2.0.0
/// system object : Gunshot-System
/// </summary>
public class AimSystem : DCObject
{
     // object to onband when this system on
    public GameObject[] inGameObject;
    /// <summary>
    /// Turned on only by startAim; quit turns off both this array and inGameObject.
    /// </summary>
    public GameObject[] inGameObject2;
    
    /// <summary>
    /// True from gunReady until gunFire. Update runs the countdown only while it is set, and in
    /// screen control it also gates camera steering.
    /// </summary>
    private bool isBowMove;
    private Vector3 arrowPosition;
    /// <summary>
    /// Mouse position or acceleration captured in gunReady; in screen control the drag is measured
    /// from this point.
    /// </summary>
    private Vector3 backupTouchPoint;
    public float maxMoveBow = 1.0f;
    /// <summary>
    /// Reset to 0 by gunReady and grown by deltaTime while steering runs; it drives the sine sway.
    /// </summary>
    private float movePercent = 0;

    // glass height control...
    /// <summary>
    /// default accel position when start aim mode 
    /// </summary>
    public Vector3 defaultAccPos;
    /// <summary>
    /// camera object ( tree object contains Arrow )
    /// </summary>
    public Transform camObject;
    /// <summary>
    /// Shown while a shot is readied and scaled from 1 down toward 0 as the countdown runs.
    /// </summary>
    public Transform circleObject;

    /// <summary>
    /// Seconds since the shot was readied; -1 means the countdown is stopped.
    /// </summary>
    private float fireLimitTimer;
    

    /// <summary>
    /// Once a ready state has lasted longer than this, Update calls OnPress(false) to end it.
    /// </summary>
    public float fireLimitTime = 5.0f;
    /// <summary>
    /// fireCoolTimer counts up from 0 and returns to -1 after passing this many seconds.
    /// </summary>
    public float fireCoolTime = .2f;

    /// <summary>
    /// 소환되는 화살 오브젝트
    /// 총알 오브젝트
    /// </summary>
    public Transform arrowObject;
    /// <summary>
    /// firepoint position
    /// 발사 지점
    /// </summary>
    public Transform firePoint;
    /// <summary>
    /// 총기에 대한 UI 반응 추적용
    /// </summary>
    public UITweener reactTween;

    /// <summary>
    /// gunSelect and gunfirePoint are parallel, indexed 0 to 5 for GN01 to GN06.
    /// </summary>
    public GameObject[] gunSelect;
    public GameObject gunfireObjct;
    public GameObject[] gunfirePoint;
    public GameObject gunObj;
    public GameObject gunSmokeObj;
    public GameObject gunfirePointObject;

    public GameObject speedLoader;

    /// <summary>
    /// 조작 방법 안내 라벨
    /// </summary>
    public UILabel tipLabel;


    #region aim adjust variable
    // rotate Al
    // 항상 플레이 오브젝트가 회전하는 모드
    /// <summary>
    /// 조준 시스템 시작전 상태(정지 상태)에서의 회전값
    /// </summary>
    private Vector3 oldRot = new Vector3();
    /// <summary>
    /// 회전 애니메이션 처리를 위한 변수
    /// </summary>
    private Vector3 animRot = new Vector3();
    /// <summary>
    /// reffurence to pixel
    /// </summary>
    private Vector3 r2p = new Vector3();
    /// <summary>
    /// 조준 목표 회전값
    /// </summary>
    private Vector3 endRot = new Vector3();
    /// <summary>
    /// 조준 민감도, 조준 감도
    /// aimingSensitive
    /// 1
    /// default
    /// </summary>
    private float sensitive;
    /// <summary>
    /// dpi of devices, 
    /// 1cm다이의 픽셀 밀도값
    /// </summary>
    private float dpi;
    /// <summary>
    /// 총의 위력, 총알의 위력
    /// </summary>
    public float gunPower;
    #endregion


    /// <summary>
    /// -1 means no cooldown is running.
    /// </summary>
    private float fireCoolTimer = 0;

    /// <summary>
    /// 에임 기능이 활성화 되어있는지.
    /// </summary>
    private bool aimIsStart = false;

    #region 시스템 초기화 및 종료 관련
    /// <summary>
    /// start aim system
    /// 조준 시스템 시작
    /// </summary>
    public void startAim()
    {
        // startup clears this flag, so startAim must run after startup before any shot can fire.
        aimIsStart = true;
        foreach (GameObject button in inGameObject2)
        {
            button.SetActive(true);
		}
    }


    /// <summary>
    /// 방 시스템 시작 이벤트
    /// 시작시 필요한 초기화 동작을 수행합니다
    /// </summary>
    public override void startup()
    {
        aimIsStart = false;
        isBowMove = false;
        speedLoader.animation.PlayQueued("speedloader-hide", QueueMode.PlayNow);
        UserData userData = GameControl.Instance.getUserData();
        gunSmokeObj.animation.Play("gun-gunsmoke-out");

		tipLabel.text = (userData.controlType == DCControlType.screenControl ) ? Localization.Get( "tipDragScreen" ) : Localization.Get( "tipTilt" );

        tipLabel.transform.parent.gameObject.animation.Play("ui-mainUI-tip-pop");
        // Clamps the current tilt to [-0.7, 0.7] and stores it as the neutral pose that Update
        // subtracts; a reading of 0.9 gives defaultAccPos (0, 0.7, -1).
        float tiltY = Input.acceleration.y;
        if (tiltY > 0.7f)
            tiltY = 0.7f;
        if (tiltY < -0.7f)
            tiltY = -0.7f;
        defaultAccPos = new Vector3(0, tiltY, -1);

        // getGroupedEquipedItem returns the first equipped ID starting with "GN". A value outside
        // GN01 to GN06, including null, matches no case and leaves gunObj and gunfirePointObject
        // as they were.
        switch (userData.getGroupedEquipedItem("GN"))
        {
            case "GN01":
                gunObj = gunSelect[0];
                gunfirePointObject = gunfirePoint[0];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[0].transform, true);
                DCObject.tabSelect(gunSelect, 0);
                break;
            case "GN02":
                gunObj = gunSelect[1];
                gunfirePointObject = gunfirePoint[1];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[1].transform, true);
                DCObject.tabSelect(gunSelect, 1);
                break;
            case "GN03":
                gunObj = gunSelect[2];
                gunfirePointObject = gunfirePoint[2];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[2].transform, true);
                DCObject.tabSelect(gunSelect, 2);
                break;
            case "GN04":
                gunObj = gunSelect[3];
                gunfirePointObject = gunfirePoint[3];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[3].transform, true);
                DCObject.tabSelect(gunSelect, 3);
                break;
            case "GN05":
                gunObj = gunSelect[4];
                gunfirePointObject = gunfirePoint[4];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[4].transform, true);
                DCObject.tabSelect(gunSelect, 4);
                break;
            case "GN06":
                gunObj = gunSelect[5];
                gunfirePointObject = gunfirePoint[5];
                DCUtility.setToChild(gunSmokeObj.transform, gunfirePoint[5].transform, true);
                DCObject.tabSelect(gunSelect, 5);
                break;     
        }

        foreach (GameObject button in inGameObject)
        {
            button.SetActive(true);
	  }
        base.startup();
        // The clips chain with CompleteOthers: ready, then engage in tilt control only, then idle,
        // each waiting for the one before it.
        gunObj.animation.PlayQueued("gun-ready", QueueMode.PlayNow);
        if (GameControl.Instance.userData.controlType == DCControlType.accelControl)
            gunObj.animation.CrossFadeQueued("gun-engage", 0.2f, QueueMode.CompleteOthers);
        gunObj.animation.CrossFadeQueued("gun-idle", 0.2f, QueueMode.CompleteOthers);
        fireCoolTimer = -1;
        getDPI();

        // The equipped gun's ID is taken as currentEquip[0]. Power is bulletBasicPower times the
        // magnitude of the bulletCost entry at the bullet power upgrade step, which UserData caps
        // at 10.
        GunProperty gunData = GameControl.Instance.getGunProperty(userData.currentEquip[0]);
        GunUpgradeData gunUpgradeData = userData.getGunUpgradeData(userData.currentEquip[0]);
        gunPower = gunData.bulletBasicPower * gunData.bulletCost[gunUpgradeData.UpgradeStepBulletPower].magnitude;
        // Positive settings add fully and negative ones add at half weight: 0.5 gives 1.5, -0.5
        // gives 0.75, and -1 gives 0.5.
        if (userData.controlSensitive > 0)
            sensitive = 1.0f + userData.controlSensitive;
        else if (userData.controlSensitive < 0)
            sensitive = 1.0f + 0.5f * userData.controlSensitive;
        else
            sensitive = 1.0f;
        Debug.Log("sensitive=" + sensitive);
        // In tilt control the press cycle is inverted, so the gun starts out readied.
        if (GameControl.Instance.userData.controlType == DCControlType.accelControl)
            gunReady();
    }
    
    
    public void getDPI()
    {
        // Screen.dpi is 0 when the device cannot report it, and 125 is used in that case.
        dpi = Screen.dpi == 0.0 ? 125.0f : Screen.dpi;
    }

    public override void quit()
    {
        foreach (GameObject button in inGameObject)
        {
            button.SetActive(false);
		}
        foreach (GameObject button in inGameObject2)
        {
            button.SetActive(false);
		}
        // isBowMove is cleared so screen-mode steering stops, but aimIsStart stays set until the
        // next startup.
        gunObj.animation.PlayQueued("gun-out", QueueMode.PlayNow);
        isBowMove = false;
        base.quit();
    }
    #endregion
    #region 총 발사 관련 동작
    /// <summary>
    /// 참조 파워만큼 총알을 생성시키는 메소드
    /// </summary>
    private void gunReady()
    {
        // The ready state, touch baseline and starting rotation are set before the reload check,
        // so steering continues during a reload while the countdown, circle and engage animation
        // are skipped.
        isBowMove = true;
        if (GameControl.Instance.userData.controlType == DCControlType.screenControl)
            backupTouchPoint = Input.mousePosition;
        else
            backupTouchPoint = Input.acceleration;
		// Screen-mode drag rotation is added to oldRot, and animRot eases from here, so the camera
		// starts from its current angle without a jump.
		oldRot = animRot = camObject.localEulerAngles;

        // During a reload, fireLimitTimer is left as it was; aimStartFromReload later restarts it
        // if the gun is still readied.
        if (GameControl.Instance.gameData.IsReloadTime > 0)
            return;

        fireLimitTimer = 0;

        circleObject.gameObject.SetActive(true);
        DCUtility.soundPop(gameObject, "pull");
        if (GameControl.Instance.userData.controlType == DCControlType.screenControl)
            gunObj.animation.CrossFade("gun-engage", 0.2f);
        
        gunObj.animation.CrossFadeQueued("gun-idle", 0.2f, QueueMode.CompleteOthers);

        movePercent = 0;

        // Captures the baseline again, at the end of the ready sequence.
        if (GameControl.Instance.userData.controlType == DCControlType.screenControl)
            backupTouchPoint = Input.mousePosition;
        else
            backupTouchPoint = Input.acceleration;

        isBowMove = true;
	}

    private void gunFire()
    {
        if (!isBowMove || !aimIsStart)
            return;

        // The ready state and the cooldown are cleared before the reload and ammo checks, so a
        // release during a reload or with an empty magazine still ends the ready state without
        // firing.
        isBowMove = false;

        fireCoolTimer = -1;

        if (GameControl.Instance.gameData.IsReloadTime > 0)
            return;

        circleObject.gameObject.SetActive(false);

        if (GameControl.Instance.gameData.BulletNum <= 0)
        {
            return;
        }

        if (fireCoolTimer >= 0)
        {
            return;
        }

        fireLimitTimer = 0;

		#region graphics
        // Moves the muzzle flash onto the current gun's fire point before it plays.
        DCUtility.setToChild(gunfireObjct.transform, gunfirePointObject.transform, false);
        gunfireObjct.animation.Play("gun-gunfire-pop");
        DCUtility.soundPop(gunObj, "fire");
        gunSmokeObj.animation.Play("gun-gunsmoke-pop");
        gunObj.animation.PlayQueued("gun-fire", QueueMode.PlayNow);
        if (GameControl.Instance.userData.controlType == DCControlType.accelControl)
            gunObj.animation.CrossFadeQueued("gun-engage", 0.2f, QueueMode.CompleteOthers);
        gunObj.animation.CrossFadeQueued("gun-idle", 0.2f, QueueMode.CompleteOthers);
        #endregion
        isBowMove = false;
        // The bullet becomes a child of this object at firePoint and takes camObject's local Euler
        // angles. ArrowControl.Start then pushes it forward.
        Transform newArrow =
        Instantiate(arrowObject) as Transform;

        if (GameControl.Instance.gameData.BulletNum > 0)
        GameControl.Instance.gameData.BulletNum -= 1;

        newArrow.parent = transform;
        newArrow.position = firePoint.position;
        newArrow.localEulerAngles = camObject.localEulerAngles;
        newArrow.localScale = Vector3.one;
        // Moves only the bullet's visible child to the display point; the root stays at firePoint.
        newArrow.GetComponent<ArrowControl>().moveArrowToFirePoint();
        // A larger gunPower widens the hit area; power 3 gives a radius of 6.
        newArrow.GetComponent<CapsuleCollider>().radius = gunPower * 2f;


        reactTween.ResetToBeginning();
        reactTween.PlayForward();

    }
    #endregion
    #region 총 발사 체크
    /// <summary>
    /// 총 버튼의 누름 상태를 판단합니다
    /// </summary>
    /// <param name="isPress"></param>
    public void OnPress(bool isPress)
    {

        // In screen control a press readies and a release fires. In tilt control this is reversed,
        // so Update's timeout call OnPress(false) fires in screen mode and readies again in tilt
        // mode.
        if (GameControl.Instance.userData.controlType == DCControlType.screenControl ? isPress : !isPress) // 스크린 터치
            gunReady();
        else
            gunFire();

    }
    #endregion

    /// <summary>
    /// Clears the cooldown, hides the circle and stops the countdown. isBowMove stays set, so
    /// steering continues.
    /// </summary>
    public void aimStop()
    {
        fireCoolTimer = -1;
        if (fireLimitTime >= 0)
        {
            circleObject.gameObject.SetActive(false);
            fireLimitTimer = -1;
        }
    }

    #region 리로드 관련
    /// <summary>
    /// 총의 리로드 시간을 참조하여 리로드 애니메이션을 시행합니다
    /// </summary>
    /// <param name="reloadTime"></param>
    public void reloadAnim( float reloadTime , bool isSpeddLoader)
    {
        // Scales the clip so it lasts reloadTime + 2 seconds; a clip 1.5 s long with reloadTime 1
        // gets speed 0.5 and plays for 3 s.
        gunObj.animation["gun-reload"].speed = gunObj.animation["gun-reload"].length / (reloadTime + 2);
        gunObj.animation.CrossFade("gun-reload" , 0.2f );
        if (isSpeddLoader == true)
        speedLoader.animation.PlayQueued("speedloader-pop" , QueueMode.PlayNow);
    }

    /// <summary>
    /// 리로드가 끝난 시점에서 조준 시스템을 시작 조치합니다.
    /// </summary>
    public void aimStartFromReload()
    {

        gunObj.animation.CrossFade("gun-idle", 0.2f);
        fireCoolTimer = -1;
        // The circle and countdown come back only if a shot was still readied when the reload
        // ended.
        if (isBowMove)
        {
            circleObject.gameObject.SetActive(true);
            fireLimitTimer = 0;
        }
    }
    #endregion

    /// <summary>
    /// 매 프레임 동작 업데이트를 수행합니다
    /// </summary>
    private void Update()
    {
        if (fireCoolTimer >= 0)
        {
            fireCoolTimer += Time.deltaTime;
            if (fireCoolTimer > fireCoolTime)
            {
                fireCoolTimer = -1;
            }
        }

        // The circle's scale is the remaining fraction of the countdown; with fireLimitTime 5 and
        // 2 s elapsed, p is 0.6.
        if (isBowMove && fireLimitTimer >= 0)
        {
            fireLimitTimer += Time.smoothDeltaTime;
            if (fireLimitTimer > fireLimitTime)
            {
                fireLimitTimer = -1;
                OnPress(false);
            }
            float p = (fireLimitTime - fireLimitTimer) / fireLimitTime;
            circleObject.localScale = new Vector3(p, p, p);
        }

        
        // Steering runs while a shot is readied, or at all times in tilt control during stage
        // play.
        if (
                isBowMove 
                || 
                GameControl.Instance.userData.controlType == DCControlType.accelControl
                    && GameControl.Instance.gameStep == DCGameStep.stagePlay
        )
        {
            // In screen control the pixel drag is scaled by sensitive. In tilt control the offset
            // from the neutral pose is scaled by sensitive and 85, and the result is used as
            // degrees.
            if (GameControl.Instance.userData.controlType == DCControlType.screenControl)
                r2p = (Input.mousePosition - backupTouchPoint) * sensitive;
            else
                r2p = (Input.acceleration - defaultAccPos) * sensitive * 85f;
            // In screen control one degree equals 0.04·dpi pixels. At dpi 125 that is 5 px, so a
            // 50 px drag to the right adds 10 degrees of yaw to oldRot. Vertical drag is negated
            // for pitch. Tilt angles are absolute rather than added to oldRot.
            if (GameControl.Instance.userData.controlType == DCControlType.screenControl)
                endRot = oldRot + new Vector3(-r2p.y / (0.04f * dpi), r2p.x / (0.04f * dpi), 0.0f);
            else
                endRot = new Vector3(-r2p.y, r2p.x, 0f);
            endRot.z = 0;

            // Eases each axis toward endRot by a frame-rate-scaled fraction, taking the shortest
            // way around the 0/360 wrap.
            animRot.x = Mathf.LerpAngle(animRot.x, endRot.x, Time.smoothDeltaTime * 2f);
            animRot.y = Mathf.LerpAngle(animRot.y, endRot.y, Time.smoothDeltaTime * 2f);
            animRot.z = Mathf.LerpAngle(animRot.z, endRot.z, Time.smoothDeltaTime * 2f);


            // Move Camera with noise.
            movePercent += Time.deltaTime * 1f;
            // Adds a sway of ±1 degree in pitch and about ±0.71 degree in yaw, at different rates.
            if (movePercent > 0)
                camObject.localEulerAngles = new Vector3(animRot.x + Mathf.Sin(movePercent) * 1f, animRot.y + Mathf.Sin( movePercent * 1.7f ) * 25f / 35f, animRot.z);
            else
                camObject.localEulerAngles = animRot;

            // HACK - if character angle has low limit to -75, change to -75
            if (camObject.localEulerAngles.x < 360 - 75)
            {
                // localEulerAngles reads back in [0, 360), so values between 180 and 285 stand for
                // pitches below -75 and are clamped to -75; a reading of 250 becomes -75.
                if (camObject.localEulerAngles.x > 180)
                    camObject.localEulerAngles = new Vector3(-75, camObject.localEulerAngles.y, camObject.localEulerAngles.z);
            }

            // HACK - if character angle has up limit to 75, change to 75
            if (camObject.localEulerAngles.x > 75)
            {
                // Values between 75 and 180 are pitches above 75 and are clamped to 75.
                if (camObject.localEulerAngles.x < 180)
                    camObject.localEulerAngles = new Vector3(75, camObject.localEulerAngles.y, camObject.localEulerAngles.z);
            }

            // HACK - if character anlge has left limit to -75, change to -75
            if (camObject.localEulerAngles.y < 360 - 75)
            {
                // The same clamp on yaw: readings between 180 and 285 become -75.
                if (camObject.localEulerAngles.y > 180)
                    camObject.localEulerAngles = new Vector3(camObject.localEulerAngles.x, -75, camObject.localEulerAngles.z);
            }

            // HACK - if character anlge has right limit to 75, change to 75
            if (camObject.localEulerAngles.y > 75)
            {
                // Yaw readings between 75 and 180 become 75.
                if (camObject.localEulerAngles.y < 180)
                    camObject.localEulerAngles = new Vector3(camObject.localEulerAngles.x, 75, camObject.localEulerAngles.z);
            }
        }


    }

   
}

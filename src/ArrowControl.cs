/*
 * Controls one fired bullet. Start applies a forward force and registers it as the current arrow.
 * Each Update moves it along its local z, points the visible child along its actual displacement,
 * and counts down lifeTime. Hits come from collisions and from bottles calling externArrowHit.
 * Game items take damage at once, while bottles are collected and settled when the bullet ends on
 * a wall hit or timeout. On settling, combo counters are reset if nothing was hit, a double or
 * triple message is shown, each collected bottle is hit, and the bullet is destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// simple version arrow / control version
/// 간략버전의 총알/ 조작되는 버전
/// ver 1.0.0
/// </summary>
public class ArrowControl : DCAnimSimpleObject
{

    /// <summary>
    /// Size of the one-time force applied in Start.
    /// </summary>
    public float speed;
    public Transform arrowObject;

    /// <summary>
    /// accountability time
    /// how many time until bullet out...
    /// 책임시간, 언제까지 총알이 튕겨다니는지. 얼마나 많이의 시간이 지나면 총알이 나가는지?
    /// </summary>
    public float lifeTime = 2.0f;
    private float timer = 0;

    /// <summary>
    /// startArrow is set in Start and gates hit handling; isHitArrow records any target or item
    /// hit; isOut starts the settlement in Update.
    /// </summary>
    bool isHitArrow = false;
    bool startArrow = false;
    bool isOut = false;

    public bool isItemHit = false;
    public bool isBullsEyeHit = false;

    /// <summary>
    /// Collected bottles; the count sets the message and each bottle's breakCount.
    /// </summary>
    System.Collections.ArrayList glassObjList;
    /// <summary>
    /// 이전 백터
    /// </summary>
    private Vector3 oldVector;

    public void externArrowHit( bottleControl bc )
    {

        // glassObjList is created in Start, so hits before then are ignored.
        if (!startArrow)
            return;

        if (bc.bullsEyeControl != null)
            bc.bullsEyeControl.externArrowHit(this);


        isHitArrow = true;
        glassObjList.Add(bc);
    }

	void OnCollisionEnter(Collision other)
	{
		#region ###ML
        if (!startArrow)
            return;
        switch (other.collider.gameObject.tag)
        {
            case "wall":
                isOut = true;
                break;
            case "target":
                isHitArrow = true;
                glassObjList.Add(other.collider.gameObject.GetComponent<bottleControl>());

                break;
            case "gameItem":
                isHitArrow = true;
                isItemHit = true;
                // Items take damage as soon as they are hit, while bottles wait for settlement.
                other.collider.gameObject.GetComponent<TargetControl>().hitByPlayer(2.0f);

                break;
        }
        #endregion
	}
    /// <summary>
    /// 총구`에서 발사되는 총알을 발사되게 하는 메소드
    /// </summary>
    public void moveArrowToFirePoint()
    {
        arrowObject.transform.position = GameControl.Instance.bulletFireDisplayPoint.position;
        arrowObject.transform.eulerAngles = GameControl.Instance.bulletFireDisplayPoint.eulerAngles;
    }

    public void arrowDown()
    {
        if (!isHitArrow)
        {
            GameControl.Instance.gameData.ComboCounter = 0;
        }
    }

    void Start()
    {
        timer = 0;
        isOut = false;
        isHitArrow = false;

        rigidbody.AddRelativeForce(Vector3.forward * speed);

        oldVector = transform.position;

        startArrow = true;

        glassObjList = new System.Collections.ArrayList();
        // Each new bullet replaces the previous one as currentArrow.
        GameControl.Instance.currentArrow = this;
    }

    void Update()
    {
        if (!startArrow)
            return;

        // Moves the bullet 0.1 units along its local z every frame, on top of the physics force.
        transform.Translate(0, 0, 0.1f, Space.Self);

        if (isOut)
        {
            if (!isHitArrow)
            {
                GameControl.Instance.gameData.ComboCounter = 0;
                GameControl.Instance.gameData.Timer = GameControl.Instance.gameData.Timer;
            }
            // The bull's-eye combo survives only if a bull's-eye or an item was hit.
            if (!isBullsEyeHit && !isItemHit)
            {
                GameControl.Instance.gameData.BullsEyeComobo = 0;
            }

            /// smash

            int hitCount = glassObjList.Count;

            // Two collected bottles show the double message; three or more show the triple one.
            switch (hitCount)
            {
                case 0:
                case 1:
                    break;
                case 2:
                    DCObjectProvider.Instance.startupObject(DCObjectType.doubleMessage);
                    break;
                default:
                    DCObjectProvider.Instance.startupObject(DCObjectType.tripleMessage);
                    break;
            }

            foreach (bottleControl objTarget in glassObjList)
            {
                objTarget.hitByPlayer(2.0f);
                objTarget.breakCount = hitCount;
            }
            Destroy(gameObject);
        }

        #region 총알 오브젝트 이동
        arrowObject.localPosition = Vector3.zero;
        {
            // 이동방향 오브젝트 회전 처리
            Vector3 tempRD = transform.position - oldVector;
            // A zero displacement gives no direction, so the previous heading is kept.
            if (tempRD != Vector3.zero)
                arrowObject.transform.forward = tempRD;
        }
        oldVector = transform.position;

        timer += Time.deltaTime;
        if (timer > lifeTime)
        {
            isOut = true;
        }
    }
        #endregion

}

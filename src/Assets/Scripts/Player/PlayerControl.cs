/*
 * Drives the player's vertical motion: jumps whose height depends on how long the button is held,
 * and transport hops that move the player between the front, middle and back depth layers. Awake
 * turns target heights into launch speeds, and UpdateJumpSpeedMax recomputes the full jump speed
 * each time PauseController resumes. Transport picks GoBack or GoFront from the current physics
 * layer. That step switches the object and its body colliders through Default, an in-between layer
 * and the target layer on timers, while ScalePlayer slides z, fades the first sprite layer and
 * then restores jump gravity. PlayerEffects gets a matching call at each step.
 */
using UnityEngine;
using Toolkit.Utils;
using System.Collections;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Shortens the front-bound hop, whose peak is transHeight minus this value (1.0 with the
    /// defaults).
    /// </summary>
    public float layerHeightOffset = 1.5f;
    /// <summary>
    /// Peak height of a back-bound hop, in world units.
    /// </summary>
    public float transHeight = 2.5f;
    /// <summary>
    /// Gravity scale used while a transport is in flight; ScalePlayer puts jumpGravityScale back
    /// when the z move ends.
    /// </summary>
    public float transGravityScale = 1.1f;
    public float jumpHeightMin = 1.6f;
    public float jumpHeightMax = 4.2f;
    /// <summary>
    /// Added to jumpHeightMax once for Wings feet and once more for the Angel decoration.
    /// </summary>
    public float jumpHeightLevelOffset = 0.6f;
    public float jumpGravityScale = 1.0f;
    public Collider2D[] bodyColliders;
    /// <summary>
    /// Cleared by each transport and set again by a jump or by a transport attempt made while
    /// grounded, so only one transport is allowed per airborne stretch unless the player jumps.
    /// </summary>
    [System.NonSerialized]
    public bool transportEnabled = true;
    [System.NonSerialized]
    public bool jumpEnabled = true;
    [System.NonSerialized]
    public bool doubleJumpEnabled;
    [System.NonSerialized]
    public bool pointJumpEnabled;
    [System.NonSerialized]
    public bool shotJumpEnabled;

    private const float offsetY = 15f;
    /// <summary>
    /// Depth distance of one transport step; a positive change in z moves the player back.
    /// </summary>
    private const float offsetZ = 3f;
    /// <summary>
    /// Times to reach the hop's peak at the matching launch speed, from t = sqrt(2h/g), with speed
    /// = t·g.
    /// </summary>
    private float transTimeBack;
    private float transTimeFront;
    private float transSpeedBack;
    private float transSpeedFront;
    private float jumpSpeedMin;
    private float jumpSpeedMax;
    
    private Rigidbody2D rb2d;
    private PlayerEffects playerEffects;

    [System.NonSerialized]
    public int targetLayer;

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        playerEffects = GetComponent<PlayerEffects>();

        // With the default gravity of -9.81 and scale 1.1, g = 10.791. Back: t = sqrt(5/10.791) ≈
        // 0.681 s, giving ≈ 7.35 units/s. Front: t = sqrt(2/10.791) ≈ 0.430 s, giving ≈ 4.65
        // units/s.
        float transGravity = -Physics2D.gravity.y * this.transGravityScale;
        this.transTimeBack = Mathf.Sqrt(2 * this.transHeight / transGravity);
        this.transTimeFront = Mathf.Sqrt(2 * (this.transHeight - layerHeightOffset) / transGravity);
        this.transSpeedBack = this.transTimeBack * transGravity;
        this.transSpeedFront = this.transTimeFront * transGravity;

        float jumpGravity = -Physics2D.gravity.y * jumpGravityScale;
        // Tap-jump speed is sqrt(2·g·h). For 1.6 at g = 9.81 this is ≈ 5.60 units/s, which JumpEnd
        // uses as the cap.
        float jumpTimeMin = Mathf.Sqrt(2 * this.jumpHeightMin / jumpGravity);
        this.jumpSpeedMin = jumpTimeMin * jumpGravity;

        // The body starts with jump gravity; Transport raises it and ScalePlayer lowers it again.
        this.rb2d.gravityScale = this.jumpGravityScale;

        UpdateJumpSpeedMax();

        this.targetLayer = gameObject.layer;
    }

    private void Start()
    {
        // Recomputes the full jump speed on each resume, so the current PlayerDress values are
        // applied.
        PauseController.Instance().OnResume += UpdateJumpSpeedMax;
    }

    void OnDestroy()
    {
        // Unsubscribes only while a pause controller instance still exists.
        if (PauseController.HasInstance())
        {
            PauseController.Instance().OnResume -= UpdateJumpSpeedMax;
        }
    }

    void UpdateJumpSpeedMax()
    {
        float jumpGravity = -Physics2D.gravity.y * jumpGravityScale;
        float jumpHeight = jumpHeightMax;
        if (PlayerDress.foot == Foot.Wings)
        {
            jumpHeight += jumpHeightLevelOffset;
        }
        if (PlayerDress.decorate == Decorate.Angel)
        {
            jumpHeight += jumpHeightLevelOffset;
        }
        float jumpTimeMax = Mathf.Sqrt(2 * jumpHeight / jumpGravity);
        this.jumpSpeedMax = jumpTimeMax * jumpGravity;
    }
    
    private Coroutine scaleCoroutine;
    /// <summary>
    /// Moves the player one layer deeper, front to middle or middle to back. On any other layer,
    /// middleLayer stays 0 and targetLayer keeps its old value.
    /// </summary>
    private void GoBack()
    {
        playerEffects.GoBack();
        playerEffects.TransFrom();

        int middleLayer = 0;
        if (this.gameObject.layer == Layers.kPlayerFrontLayer)
        {
            middleLayer = Layers.kPlayerFrontMiddleLayer;
            this.targetLayer = Layers.kPlayerMiddleLayer;
        }
        else if (this.gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            middleLayer = Layers.kPlayerMiddleBackLayer;
            this.targetLayer = Layers.kPlayerBackLayer;
        }

        // Collisions switch in three steps: Default at once, the in-between layer at one third of
        // the hop, then the target layer at two thirds. With the default values the total is ≈
        // 1.11 s, so the switches happen at ≈ 0.37 s and ≈ 0.74 s.
        UpdateLayer(LayerMask.NameToLayer("Default"));
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            UpdateLayer(middleLayer);
        }, (transTimeBack + transTimeFront) * 1.0f / 3.0f));
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            UpdateLayer(targetLayer);
        }, (transTimeBack + transTimeFront) * 2.0f / 3.0f));

        // Stops any earlier z move so that two coroutines never drive z at once.
        if (scaleCoroutine != null)
        {
            StopCoroutine(scaleCoroutine);
        }
        // The step is chosen so z covers offsetZ over the full hop time: 3 / 1.11 ≈ 2.7 units per
        // second.
        scaleCoroutine = StartCoroutine(ScalePlayer(offsetZ / (this.transTimeBack + this.transTimeFront), this.transform.position.z + offsetZ));

        // Keeps the horizontal speed and replaces only the vertical one with the launch speed.
        this.rb2d.velocity = new Vector2(this.rb2d.velocity.x, this.transSpeedBack);
    }

    /// <summary>
    /// Mirror of GoBack that moves one layer nearer and uses the lower front-bound launch speed.
    /// </summary>
    private void GoFront()
    {
        playerEffects.GoFront();
        playerEffects.TransFrom();

        int middleLayer = 0;
        if (this.gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            middleLayer = Layers.kPlayerFrontMiddleLayer;
            this.targetLayer = Layers.kPlayerFrontLayer;
        }
        else if (this.gameObject.layer == Layers.kPlayerBackLayer)
        {
            middleLayer = Layers.kPlayerMiddleBackLayer;
            this.targetLayer = Layers.kPlayerMiddleLayer;
        }

        UpdateLayer(LayerMask.NameToLayer("Default"));
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            UpdateLayer(middleLayer);
        }, (transTimeBack + transTimeFront) * 1.0f / 3.0f));
        StartCoroutine(InvokeUtil.WaitForSeconds(() =>
        {
            UpdateLayer(targetLayer);
        }, (transTimeBack + transTimeFront) * 2.0f / 3.0f));

        if (scaleCoroutine != null)
        {
            StopCoroutine(scaleCoroutine);
        }
        scaleCoroutine = StartCoroutine(ScalePlayer(offsetZ / (this.transTimeFront + this.transTimeBack), this.transform.position.z - offsetZ));

        this.rb2d.velocity = new Vector2(this.rb2d.velocity.x, this.transSpeedFront);
    }

    /// <summary>
    /// The body colliders live on their own objects, so each one needs the same layer to follow the
    /// collision matrix.
    /// </summary>
    private void UpdateLayer(int layer)
    {
        gameObject.layer = layer;
        foreach (Collider2D c in bodyColliders)
        {
            c.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// alpha is the fraction of the z distance already covered, read before this frame's move.
    /// Moving back fades the first sprite layer out (1 - alpha); moving front fades it in. If the
    /// component is disabled the loop stops early, but gravity is still restored.
    /// </summary>
    private IEnumerator ScalePlayer(float step, float targetZ)
    {
        float start = transform.position.z;
        while (enabled && transform.position.z != targetZ)
        {
            float z = Mathf.MoveTowards(transform.position.z, targetZ, step * Time.deltaTime);
            float alpha = (transform.position.z - start) / (targetZ - start);
            if (transform.position.z < targetZ)
            {
                playerEffects.UpdateFirstLayerAlpha((1.0f - alpha));
            }
            else
            {
                playerEffects.UpdateFirstLayerAlpha(alpha);
    
            }
            transform.position = new Vector3(transform.position.x, transform.position.y, z);
            yield return null;
        }

        this.rb2d.gravityScale = this.jumpGravityScale;

        playerEffects.TransTo();
    }
    
    public void Transport()
    {
        // Transport, JumpStart and JumpEnd all do nothing while this component is disabled.
        if (!enabled)
        {
            return;
        }

        if (!this.transportEnabled)
        {
            if (PlayerMovement.grounded)
            {
                this.transportEnabled = true;
            }
            else
            {
                return;
            }
        }
        
        this.transportEnabled = false;
        // Gravity is switched before GoBack or GoFront set the launch speed, so the hop follows
        // the transGravityScale timings computed in Awake.
        this.rb2d.gravityScale = this.transGravityScale;
        if (gameObject.layer == Layers.kPlayerFrontLayer)
        {
            GoBack();
        }
        else if (gameObject.layer == Layers.kPlayerMiddleLayer)
        {
            // From the middle layer, the direction depends on the level's layer arrangement.
            if (GameController.Instance().layerIndex == LayerIndex.BackAndMiddle)
            {
                GoFront();
            }
            else if (GameController.Instance().layerIndex == LayerIndex.MiddleAndBack)
            {
                GoBack();
            }
        }
        else if (gameObject.layer == Layers.kPlayerBackLayer)
        {
            GoFront();
        }

        // Every call that gets past the gating is counted, and a separate count is kept for
        // transports made in the air.
        ObjectivesController.AddObjectiveValue(ObjectiveType.TransportNotLessThan, 1);
        ObjectivesController.AddObjectiveValue(ObjectiveType.TransprotNotGreaterThan, 1);
        if (!PlayerMovement.grounded)
        {
            ObjectivesController.AddObjectiveValue(ObjectiveType.TransportAirNotLessThan, 1);
        }
        if (this.pointJumpEnabled)
        {
            ObjectivesController.AddObjectiveValue(ObjectiveType.JumpPointNotLessThan, 1);
        }
    }

    /// <summary>
    /// Launches at full jump speed; JumpEnd cuts it back when the button is released early.
    /// </summary>
    public void JumpStart()
    {
        if (!enabled)
        {
            return;
        }

        if (this.jumpEnabled)
        {
            if (PlayerMovement.grounded || this.pointJumpEnabled || this.doubleJumpEnabled || this.shotJumpEnabled)
            {
                playerEffects.Jumpping();

                this.shotJumpEnabled = false;
                // Re-arms transport so that one transport is allowed after each jump.
                this.transportEnabled = true;
                this.rb2d.velocity = new Vector2(this.rb2d.velocity.x, this.jumpSpeedMax);
                ObjectivesController.AddObjectiveValue(ObjectiveType.JumpNotLessThan, 1);
                ObjectivesController.AddObjectiveValue(ObjectiveType.JumpNotGreaterThan, 1);
                ObjectivesController.AddObjectiveValue(ObjectiveType.JumpNotGreaterThanAndContinueNotGreaterThan, 1, 0);
                ObjectivesController.AddObjectiveValue(ObjectiveType.CubesNotLessThanAndJumpNotGreatThan, 0, 1);

                if (this.pointJumpEnabled)
                {
                    ObjectivesController.AddObjectiveValue(ObjectiveType.JumpPointNotLessThan, 1);
                }
            }
        }
    }

    public void JumpEnd()
    {
        if (!enabled)
        {
            return;
        }

        // Release jump early
        if (this.rb2d.velocity.y > this.jumpSpeedMin)
        {
            this.rb2d.velocity = new Vector2(this.rb2d.velocity.x, this.jumpSpeedMin);
        }
    }
}

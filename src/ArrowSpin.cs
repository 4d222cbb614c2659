/*
 * Drives a fired arrow. In flight it spins about its vertical axis and drags a ground shadow
 * beneath it, then it settles whatever it strikes. Trigger contacts are sorted by tag. Water and
 * the kill zone are misses, and foliage is passed through. Balloons and apples are one-hit kills,
 * and target hits subtract damage. Scores and counters go into the static fields of SpawnTargets.
 * Solid collisions count as a miss and either embed the arrow or bounce it. Once stuck or missed,
 * the arrow ignores everything but the cleanup trigger. Sounds are drawn at random from arrays on
 * the SpawnTargets component of the main camera.
 */
using System;
using UnityEngine;

public class ArrowSpin : MonoBehaviour
{
    public GameObject shadowPrefab;
    public GameObject messagePrefab;
    public GameObject ripplePrefab;
    /// <summary>
    /// Launch force, pitch offset and hit damage for this arrow prefab; ShootAtGrid reads the first
    /// two when firing.
    /// </summary>
    public int power;
    public int angle;
    public int damage;
    private Transform myTransform;
    private Transform myShadow;
    private GameObject newShadow;
    private GameObject newMessage;
    /// <summary>
    /// Spin multiplier. The int overload of Random.Range excludes its maximum, so it is -3 to 3,
    /// and 0 gives an arrow that does not spin.
    /// </summary>
    private float turnSpeed;
    /// <summary>
    /// Set once the arrow has embedded; together with missed it stops spinning, shadow tracking and
    /// hit handling.
    /// </summary>
    private bool stuck;
    private bool noPenalty;
    private bool skipHit;
    private bool missed;
    private bool removedShadow;
    private int randomSound;

    private TargetMove targetScript;
    private SpawnTargets mainScript;
    private ArrowMessage messageScript;

    void Start()
    {
        myTransform = transform;
        mainScript = Camera.main.GetComponent<SpawnTargets>();
        // A random yaw, so that arrows differ visibly from one another.
        myTransform.Rotate(Vector3.up * UnityEngine.Random.Range(0, 360));
        newShadow = Instantiate(shadowPrefab) as GameObject;
        myShadow = newShadow.transform;
        // The shadow is squashed to a fifth of its width, placed at height 0.5 under the arrow,
        // and parented so it is destroyed along with the arrow.
        myShadow.localScale = new Vector3(0.2f, 1, 1);
        myShadow.position = new Vector3(myTransform.position.x, 0.5f, myTransform.position.z);
        myShadow.parent = myTransform;
        turnSpeed = UnityEngine.Random.Range(-3, 4);
    }

    void Update()
    {
        if (!stuck && !missed)
        {
            myTransform.Rotate(Vector3.up * Time.deltaTime * 200 * turnSpeed);
            if (!removedShadow)
            {
                // As a child the shadow would follow the arrow's height, so it is pinned back to y
                // 0.5 each frame. It is removed once the arrow drops to y 0 or below.
                if (myTransform.position.y > 0)
                {
                    myShadow.position = new Vector3(myTransform.position.x, 0.5f, myTransform.position.z);
                }
                else
                {
                    Destroy(myShadow.gameObject);
                    removedShadow = true;
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // A stuck arrow has lost its collider and rigidbody, so this guard catches contacts that
        // arrive in the same physics step.
        if (stuck)
        {
            return;
        }
        // Anything not tagged NoStick embeds the arrow, but either way a solid contact is a miss.
        // The missed check below makes sure only one life is lost and one message is shown.
        if (col.transform.tag != "NoStick")
        {
            Stick(col.transform);
        }
        else
        {
            randomSound = UnityEngine.Random.Range(0, mainScript.bounceSounds);
            audio.PlayOneShot(mainScript.bounceSound[randomSound]);
        }

        if (missed == false)
        {
            missed = true;
            SpawnTargets.lostLife = true;
            CreateMessage("Missed!");
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Apples and balloons leave the arrow's collider active; any other trigger switches it
        // off, so that collider reports no further contacts.
        if (col.tag != "Apple" && col.tag != "Balloon")
        {
            collider.enabled = false;
        }

        // Both flags are fields, so they are reset on every trigger before the switch sets them.
        skipHit = false;
        noPenalty = false;
        // After sticking or missing, only the DeleteAll volume still matters, and it removes the
        // arrow.
        if (stuck || missed)
        {
            if (col.tag == "DeleteAll")
            {
                Destroy(gameObject);
            }
            return;
        }

        switch (col.tag)
        {
            case "Water":
                // Water costs a life but sets noPenalty so the arrow does not stick. A ripple is
                // spawned at the surface height of 0.1 under the arrow.
                if (missed == false)
                {
                    randomSound = UnityEngine.Random.Range(0, mainScript.splashSounds);
                    audio.PlayOneShot(mainScript.splashSound[randomSound]);
                    skipHit = true;
                    noPenalty = true;
                    missed = true;
                    SpawnTargets.lostLife = true;
                    Instantiate(ripplePrefab, new Vector3(myTransform.position.x, 0.1f, myTransform.position.z), Quaternion.identity);
                    CreateMessage("Missed!");
                }
                break;
            case "DeleteAll":
                // A miss here returns at the missed check below, before any scoring or sticking.
                if (missed == false)
                {
                    skipHit = true;
                    missed = true;
                    SpawnTargets.lostLife = true;
                    CreateMessage("Missed!");
                }
                break;
            // Foliage neither scores nor sticks, and it is not a miss, so the arrow keeps flying.
            case "Foliage":
                randomSound = UnityEngine.Random.Range(0, mainScript.foliageSounds);
                audio.PlayOneShot(mainScript.foliageSound[randomSound]);
                noPenalty = true;
                skipHit = true;
                break;
            case "Balloon":
                randomSound = UnityEngine.Random.Range(0, mainScript.popSounds);
                audio.PlayOneShot(mainScript.popSound[randomSound]);
                noPenalty = true;
                Damage(col.transform, true);
                CreateMessage("Hit!");
                break;
            // Connect parents the apple to the arrow and removes its collider, so the apple is
            // carried off instead of triggering again.
            case "Apple":
                Connect(col.transform);
                noPenalty = true;
                Damage(col.transform, true);
                CreateMessage("Hit!");
                break;
            case "Bull":
                // The collider sits two levels below the object passed to Damage.
                Damage(col.transform.parent.transform.parent);
                SpawnTargets.bull++;
                CreateMessage("Bull's Eye!");
                break;
            case "Target":
                Damage(col.transform.parent.transform.parent);
                CreateMessage("Hit!");
                break;
        }

        // Water and DeleteAll end here, with no hit counted.
        if (missed == true)
        {
            return;
        }

        if (skipHit == false)
        {
            SpawnTargets.hits++;
            if (col.tag == "Bull")
            {
                // The chain is truncated to an int before it multiplies. For example, with a chain
                // of 3 a bull's eye adds 150 and a target hit adds 30.
                SpawnTargets.score += (int)SpawnTargets.chain * 50;
            }
            else
            {
                SpawnTargets.score += (int)SpawnTargets.chain * 10;
            }
        }

        // A balloon or apple still counts as a hit, but marking it missed stops spinning and any
        // further hits.
        if (col.tag == "Apple" || col.tag == "Balloon")
        {
            missed = true;
        }

        // Only Bull and Target reach here without noPenalty. The arrow is parented to the hit
        // collider's parent so it moves with the target.
        if (noPenalty == false)
        {
            Stick(col.transform.parent.transform);
        }
    }

    void CreateMessage(string text)
    {
        newMessage = Instantiate(messagePrefab, myTransform.position, Quaternion.identity) as GameObject;
        messageScript = newMessage.GetComponent<ArrowMessage>();
        messageScript.message = text;
    }

    void Damage(Transform hit, bool oneHitKill = false)
    {
        // If the passed transform has no TargetMove, the lookup goes two levels further up from
        // its parent.
        targetScript = hit.GetComponent<TargetMove>();

        if (!targetScript)
        {
            targetScript = hit.parent.transform.parent.GetComponent<TargetMove>();
        }
        // A target already at zero life is skipped, so kills and chain are counted once per
        // target.
        if (targetScript.life <= 0)
        {
            return;
        }

        if (oneHitKill == true)
        {
            targetScript.life = 0;
        }
        else
        {
            // Example: with damage 2 and life 3, the first hit leaves 1 and the second leaves -1,
            // which counts as the kill.
            targetScript.life -= damage;
        }

        if (targetScript.life <= 0)
        {
            // On a kill, frogs keep a tenth of their patience and other targets lose it all. The
            // kill raises kills and chain by 1 and game speed by 0.2.
            if (targetScript.type == TargetMove.TargetType.frog)
            {
                targetScript.patience *= 0.1f;
            }
            else
            {
                targetScript.patience = 0;
            }
            targetScript.wasDestroyed = true;
            SpawnTargets.kills++;
            SpawnTargets.chain++;
            SpawnTargets.gameSpeed += 0.2f;
        }
    }

    void Connect(Transform stickTo)
    {
        stickTo.parent = myTransform;
        Destroy(stickTo.collider);
        randomSound = UnityEngine.Random.Range(0, mainScript.stickSounds);
        audio.PlayOneShot(mainScript.stickSound[randomSound]);
    }

    void Stick(Transform stickTo)
    {
        // On this stage the shadow is always removed when the arrow sticks, if it is still there.
        if (_PlayerStats.levelPlaying == 5 && removedShadow == false)
        {
            Destroy(myShadow.gameObject);
            removedShadow = true;
        }
        stuck = true;
        // Parenting makes the arrow ride along with whatever it hit.
        myTransform.parent = stickTo;

        if (removedShadow == false)
        {
            myShadow.parent = myTransform;
        }

        randomSound = UnityEngine.Random.Range(0, mainScript.impactSounds);
        audio.PlayOneShot(mainScript.impactSound[randomSound]);
        // Destroying the collider and rigidbody stops all further physics, so the arrow stays
        // fixed relative to its new parent. The first child is also removed.
        Destroy(myTransform.GetChild(0).gameObject);
        Destroy(collider);
        Destroy(rigidbody);
    }
}

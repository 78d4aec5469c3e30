/*
 * Turns an animated character into a physics ragdoll and back. Awake runs Init once, which records
 * every direct child of the character object with its Rigidbody and local pose. Throw, Push,
 * Freeze and ThrowVelocity then disable the Animator, release the root Rigidbody from kinematic
 * control, move the object and its children to the Ragdoll layer, set velocities and mark the
 * character dead. ResetState uses the recorded poses to put the children back, re-enables the
 * Animator and blends to Idle. The die flag decides whether a throw is accepted and whether a
 * reset has poses to restore.
 */
using System.Collections.Generic;
using UnityEngine;
public class Character : MonoBehaviour
{
    [SerializeField]
    protected GameObject character;
    [SerializeField]
    protected GameObject hips;
    [SerializeField]
    public GameObject head;
    /// <summary>
    /// Besides the root, only these bodies get velocities from the two Freeze overloads.
    /// </summary>
    [SerializeField]
    protected List<Rigidbody> freezeBodyList;
    /// <summary>
    /// Besides the root, only these bodies get the velocity and spin set by Push.
    /// </summary>
    [SerializeField]
    protected List<Rigidbody> pushBodyList;

    /// <summary>
    /// Makes Init's setup run once even though Awake, GetBody and the physics methods all call it.
    /// </summary>
    private bool init;
    protected Animator animator;
    /// <summary>
    /// Parallel lists indexed by child position: entry i holds the Rigidbody, local position and
    /// local rotation of character child i as captured in Init.
    /// </summary>
    protected List<Rigidbody> rigidBodyList;
    protected List<Vector3> rigidBodyPosList;
    protected List<Quaternion> rigidBodyRotList;
    /// <summary>
    /// Set by Throw, Push, ThrowVelocity and both Freeze overloads, cleared by ResetState. Throw,
    /// ThrowVelocity and the parameterless Freeze do nothing while it is set.
    /// </summary>
    protected bool die;
    private Vector3 hitOriginPos;
    /// <summary>
    /// Rigidbody on the character object itself. It is kinematic while animated and handed to
    /// physics while ragdolled.
    /// </summary>
    protected Rigidbody rigidBody;

    private Vector3 LeftArmInitPos;
    private Quaternion LeftArmInitRot;

    private Vector3 RightArmInitPos;
    private Quaternion RightArmInitRot;

    private DynamicBone db;

    public Animator GetAnimator
    {
        get
        {
            return animator;
        }
    }
    public GameObject GetBody
    {
        get
        {
            // Calling Init here lets callers reach the body before Awake has run.
            Init();
            return character;
        }
    }

    public bool IsDie
    {
        get { return die; }
    }

    protected void Awake()
    {
        Init();
    }

    protected void Start()
    {
    }

    protected void Update()
    {
    }

    /// <summary>
    /// Children are read in hierarchy order, so every later loop that indexes the lists by the
    /// current child count assumes no child has been added, removed or reordered since.
    /// </summary>
    private void Init()
    {
        if (!init)
        {
            init = true;
            animator = GetComponent<Animator>();
            db = GetComponent<DynamicBone>();
            die = false;
            rigidBodyList = new List<Rigidbody>();
            rigidBodyPosList = new List<Vector3>();
            rigidBodyRotList = new List<Quaternion>();
            for (int i = 0; i < character.transform.childCount; i++)
            {
                rigidBodyList.Add(character.transform.GetChild(i).GetComponent<Rigidbody>());
                rigidBodyPosList.Add(character.transform.GetChild(i).localPosition);
                rigidBodyRotList.Add(character.transform.GetChild(i).localRotation);
            }

            rigidBody = character.GetComponent<Rigidbody>();
            // These paths must exist under hips. Find returns null otherwise, and reading its
            // transform throws.
            LeftArmInitPos = hips.transform.Find("SpineChest/LeftClavicle/LeftUpperArm/LeftForearmHand").transform.localPosition;
            LeftArmInitRot = hips.transform.Find("SpineChest/LeftClavicle/LeftUpperArm/LeftForearmHand").transform.localRotation;

            RightArmInitPos = hips.transform.Find("SpineChest/RightClavicle/RightUpperArm/RightForearmHand").transform.localPosition;
            RightArmInitRot = hips.transform.Find("SpineChest/RightClavicle/RightUpperArm/RightForearmHand").transform.localRotation;

        }
    }

    public void ResetState()
    {
        if (die)
        {
            // The loop bound must match the child count captured in Init, or the list indexing
            // goes out of range.
            for (int i = 0; i < character.transform.childCount; i++)
            {
                rigidBodyList[i].transform.localPosition = rigidBodyPosList[i];
                rigidBodyList[i].transform.localRotation = rigidBodyRotList[i];
                rigidBodyList[i].gameObject.layer =
                    LayerMask.NameToLayer("Default");
                rigidBodyList[i].gameObject.tag = "Ragdoll";
            }
            animator.enabled = true;
            animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
            animator.CrossFade("Idle", 0.2f);

            // Making the root kinematic again hands its motion back to the Animator.
            rigidBody.isKinematic = true;
            die = false;
            gameObject.layer = LayerMask.NameToLayer("Default");
            gameObject.tag = "Character";
        }
        else
        {
            // A live character only blends to Idle, faster (0.1 s instead of 0.2 s), since it has
            // no pose to restore.
            animator.CrossFade("Idle", 0.1f);
        }
    }

    public void EnableDB(bool enable)
    {
    }

    /// <summary>
    /// Ignored while already dead. Force and torque are written directly as velocity and angular
    /// velocity of the root body only. The children change only layer and tag.
    /// </summary>
    public void Throw(Vector3 force, Vector3 torque)
    {
        if (!die)
        {
            Init();
            die = true;
            animator.enabled = false;
            animator.cullingMode = AnimatorCullingMode.CullCompletely;
            gameObject.layer = LayerMask.NameToLayer("Ragdoll");
            gameObject.tag = "Ragdoll";

            rigidBody.isKinematic = false;
            rigidBody.velocity = Vector3.zero;
            rigidBody.velocity = force;
            rigidBody.angularVelocity = Vector3.zero;
            rigidBody.angularVelocity = torque;

            for (int i = 0; i < character.transform.childCount; i++)
            {

                rigidBodyList[i].gameObject.layer =
                    LayerMask.NameToLayer("Ragdoll");
                rigidBodyList[i].gameObject.tag = "Ragdoll";
            }
        }
    }

    /// <summary>
    /// Sets dir and torque on every recorded child body. It neither sets die nor changes layer or
    /// tag, so ResetState takes its live branch afterwards and Throw is still accepted.
    /// </summary>
    protected void Pull(Vector3 dir, Vector3 torque)
    {
        Init();

        animator.enabled = false;
        animator.cullingMode = AnimatorCullingMode.CullCompletely;
        rigidBody.isKinematic = false;

        foreach (Rigidbody rigid in rigidBodyList)
        {
            rigid.velocity = Vector3.zero;
            rigid.velocity = dir;
            rigid.angularVelocity = Vector3.zero;
            rigid.angularVelocity = torque;
        }
    }

    /// <summary>
    /// Not guarded by die, so repeated calls reapply the velocities. The root gets dir with zero
    /// spin. Only freezeBodyList members also get torque, and the children change layer but keep
    /// their tags.
    /// </summary>
    protected void Freeze(Vector3 dir, Vector3 torque)
    {
        Init();

        die = true;
        animator.enabled = false;
        animator.cullingMode = AnimatorCullingMode.CullCompletely;
        gameObject.layer = LayerMask.NameToLayer("Ragdoll");
        gameObject.tag = "Ragdoll";

        rigidBody.isKinematic = false;
        rigidBody.velocity = Vector3.zero;
        rigidBody.velocity = dir;
        rigidBody.angularVelocity = Vector3.zero;

        for (int i = 0; i < character.transform.childCount; i++)
        {

            rigidBodyList[i].gameObject.layer =
                LayerMask.NameToLayer("Ragdoll");
        }
        foreach (Rigidbody rigid in freezeBodyList)
        {
            rigid.velocity = Vector3.zero;
            rigid.velocity = dir;
            rigid.angularVelocity = Vector3.zero;
            rigid.angularVelocity = torque;
        }
    }

    /// <summary>
    /// Root and pushBodyList get force plus the forward axis of hips' first child scaled by frame
    /// time. For example, force (0,0,5), forward (0,0,1) and deltaTime 0.02 give (0,0,5.02). Not
    /// guarded by die.
    /// </summary>
    protected void Push(Vector3 force, Vector3 torque)
    {
        Init();

        die = true;
        animator.enabled = false;
        animator.cullingMode = AnimatorCullingMode.CullCompletely;
        gameObject.layer = LayerMask.NameToLayer("Ragdoll");
        gameObject.tag = "Ragdoll";

        rigidBody.isKinematic = false;
        rigidBody.velocity = Vector3.zero;
        rigidBody.velocity = force + (hips.transform.GetChild(0).transform.forward * Time.deltaTime);
        rigidBody.angularVelocity = Vector3.zero;
        rigidBody.angularVelocity = torque;


        for (int i = 0; i < character.transform.childCount; i++)
        {

            rigidBodyList[i].gameObject.layer =
                LayerMask.NameToLayer("Ragdoll");
        }
        foreach (Rigidbody rigid in pushBodyList)
        {
            rigid.velocity = Vector3.zero;
            rigid.velocity = force + (hips.transform.GetChild(0).transform.forward * Time.deltaTime);
            rigid.angularVelocity = Vector3.zero;
            rigid.angularVelocity = torque;
        }
    }

    /// <summary>
    /// Ignored while dead. Speed goes to the root and to every recorded child body. The root's spin
    /// is zeroed, while the children keep their current angular velocity.
    /// </summary>
    protected void ThrowVelocity(Vector3 speed)
    {
        if (!die)
        {
            Init();

            die = true;
            animator.enabled = false;
            animator.cullingMode = AnimatorCullingMode.CullCompletely;
            gameObject.layer = LayerMask.NameToLayer("Ragdoll");
            gameObject.tag = "Ragdoll";

            rigidBody.isKinematic = false;
            rigidBody.velocity = Vector3.zero;
            rigidBody.velocity = speed;
            rigidBody.angularVelocity = Vector3.zero;

            for (int i = 0; i < character.transform.childCount; i++)
            {

                rigidBodyList[i].gameObject.layer =
                    LayerMask.NameToLayer("Ragdoll");
                rigidBodyList[i].gameObject.tag = "Ragdoll";
                rigidBodyList[i].velocity = speed;
            }
        }
    }

    /// <summary>
    /// Stops the root and the freezeBodyList members in place. Does nothing while dead.
    /// </summary>
    protected void Freeze()
    {
        if (!die)
        {
            Init();

            die = true;
            animator.enabled = false;
            animator.cullingMode = AnimatorCullingMode.CullCompletely;
            gameObject.layer = LayerMask.NameToLayer("Ragdoll");
            gameObject.tag = "Ragdoll";

            rigidBody.isKinematic = false;
            rigidBody.velocity = Vector3.zero;
            rigidBody.angularVelocity = Vector3.zero;

            for (int i = 0; i < character.transform.childCount; i++)
            {

                rigidBodyList[i].gameObject.layer =
                    LayerMask.NameToLayer("Ragdoll");
            }
            foreach (Rigidbody rigid in freezeBodyList)
            {
                rigid.velocity = Vector3.zero;
                rigid.angularVelocity = Vector3.zero;
            }
        }
    }

    public GameObject FindNearestBone(Vector3 pos)
    {
        return null;
    }
}

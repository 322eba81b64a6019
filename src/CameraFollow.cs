/*
 * Moves this object toward a target in LateUpdate, stepping x and y separately, and keeps the
 * on-screen displays and skybox matching the active player. Start lifts the object to the target's
 * y plus height and finds the GameController-tagged object. Update reads the active player index
 * from that object's ManagePlayer component, and LateUpdate uses it. gameController is only set in
 * Start.
 */
using System;

[Serializable]
public class CameraFollow : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
    public float height;
    public float yMinDif;
    public float xMinDif;
    public float camUpdateSpeed;
    public float activePlayer;
    public UnityEngine.GameObject[] huds;
    public UnityEngine.Material[] backgrounds;
    private UnityEngine.GameObject gameController;
    public CameraFollow()
    {
        // Both arrays default to three slots, one per player index.
        this.huds = new UnityEngine.GameObject[3];
        this.backgrounds = new UnityEngine.Material[3];
    }

    public virtual void Start()
    {
        float num = this.target.position.y + this.height;
        UnityEngine.Vector3 position = this.transform.position;
        position.y = num;
        this.transform.position = position;
        this.gameController = UnityEngine.GameObject.FindGameObjectWithTag("GameController");
    }

    public virtual void Update()
    {
        this.activePlayer = ((ManagePlayer)this.gameController.GetComponent(typeof(ManagePlayer))).getActivePlayer();
    }

    public virtual void LateUpdate()
    {
        float maxDistanceDelta = this.camUpdateSpeed;
        // The step doubles when the x gap exceeds 15 times xMinDif or the y gap exceeds 10 times
        // yMinDif, e.g. xMinDif 1 and an x gap of 20 gives twice camUpdateSpeed.
        if (UnityEngine.Mathf.Abs(this.transform.position.x - this.target.position.x) > this.xMinDif * 15 || !(UnityEngine.Mathf.Abs(this.transform.position.y - this.target.position.y) <= this.yMinDif * 10))
        {
            maxDistanceDelta *= 2;
        }

        if (!(UnityEngine.Mathf.Abs(this.transform.position.x - this.target.position.x) <= this.xMinDif))
        {
            // MoveTowards caps each move at maxDistanceDelta, so the camera never passes the
            // target's x.
            this.transform.position = UnityEngine.Vector3.MoveTowards(this.transform.position, new UnityEngine.Vector3(this.target.position.x, this.transform.position.y, this.transform.position.z), maxDistanceDelta);
        }

        // This y test sees the x already moved above.
        if (!(UnityEngine.Mathf.Abs(this.transform.position.y - this.target.position.y) <= this.yMinDif))
        {
            this.transform.position = UnityEngine.Vector3.MoveTowards(this.transform.position, new UnityEngine.Vector3(this.transform.position.x, this.target.position.y, this.transform.position.z), maxDistanceDelta);
        }

        int i;
        for (i = 0; i < this.huds.Length; i++)
        {
            // activePlayer is a float, so a display shows only when it equals the index exactly.
            if (i == this.activePlayer)
            {
                if (!this.huds[i].activeSelf)
                {
                    this.huds[i].SetActive(true);
                }
            }
            else if (this.huds[i].activeSelf)
            {
                this.huds[i].SetActive(false);
            }

            // backgrounds is read at the active index, so it needs at least as many entries as
            // huds.
            if (i == this.activePlayer && ((UnityEngine.Skybox)this.gameObject.GetComponent(typeof(UnityEngine.Skybox))).material != this.backgrounds[i])
            {
                ((UnityEngine.Skybox)this.gameObject.GetComponent(typeof(UnityEngine.Skybox))).material = this.backgrounds[i];
            }
        }
    }
}

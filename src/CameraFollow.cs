/*
 * Moves this object toward a target in LateUpdate, stepping x and y separately, and keeps the
 * on-screen displays and skybox matching the active player. Start lifts the object to the target's
 * y plus height and finds the GameController-tagged object. Update reads the active player index
 * from that object's ManagePlayer component, and LateUpdate uses it. gameController is only set in
 * Start.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float height;
    public float yMinDif;
    public float xMinDif;
    public float camUpdateSpeed;
    public float activePlayer;
    public GameObject[] huds;
    public Material[] backgrounds;
    private GameObject gameController;
    public CameraFollow()
    {
        // Both arrays default to three slots, one per player index.
        this.huds = new GameObject[3];
        this.backgrounds = new Material[3];
    }

    public virtual void Start()
    {
        Vector3 position = this.transform.position;
        position.y = this.target.position.y + this.height;
        this.transform.position = position;
        this.gameController = GameObject.FindGameObjectWithTag("GameController");
    }

    public virtual void Update()
    {
        this.activePlayer = this.gameController.GetComponent<ManagePlayer>().getActivePlayer();
    }

    public virtual void LateUpdate()
    {
        float maxDistanceDelta = this.camUpdateSpeed;
        // The step doubles when the x gap exceeds 15 times xMinDif or the y gap exceeds 10 times
        // yMinDif, e.g. xMinDif 1 and an x gap of 20 gives twice camUpdateSpeed.
        if (Mathf.Abs(this.transform.position.x - this.target.position.x) > this.xMinDif * 15 || Mathf.Abs(this.transform.position.y - this.target.position.y) > this.yMinDif * 10)
        {
            maxDistanceDelta *= 2;
        }

        if (Mathf.Abs(this.transform.position.x - this.target.position.x) > this.xMinDif)
        {
            // MoveTowards caps each move at maxDistanceDelta, so the camera never passes the
            // target's x.
            this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(this.target.position.x, this.transform.position.y, this.transform.position.z), maxDistanceDelta);
        }

        // This y test sees the x already moved above.
        if (Mathf.Abs(this.transform.position.y - this.target.position.y) > this.yMinDif)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(this.transform.position.x, this.target.position.y, this.transform.position.z), maxDistanceDelta);
        }

        for (int i = 0; i < this.huds.Length; i++)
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
            if (i == this.activePlayer && this.gameObject.GetComponent<Skybox>().material != this.backgrounds[i])
            {
                this.gameObject.GetComponent<Skybox>().material = this.backgrounds[i];
            }
        }
    }
}

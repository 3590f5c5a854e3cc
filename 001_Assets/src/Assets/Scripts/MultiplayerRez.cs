/*
 * Spawns obstacles and pickups ahead of mainSteering.obecna_pozycja on repeating timers.
 * StartRezzing starts three timers: Rez every rez_freq seconds, BonusRez every 2 seconds and
 * IncrementDifficulty every 2.5 seconds. IncrementDifficulty shortens the Rez interval step by
 * step. StopRezzing cancels all three timers but leaves rez_freq as it is, so ResetFreq must be
 * called before StartRezzing for the next run to begin at 0.2 seconds again.
 */
using System;
using UnityEngine;

[Serializable]
public class MultiplayerRez : MonoBehaviour
{
    public LGC LGC;
    public bonux_LGC BonusLCG;
    public GameObject multiPlayerObstacle;
    public mainSteering mainSteering;
    public float rez_freq;
    public int seed;
    public GameObject slowmo_gameobject;
    public GameObject immune_gameobject;
    public GameObject points_gameobject;
    public string platform;
    public Quaternion kwaternion;
    public bool warmUpDistance;
    public GameObject nvidia_cube;

    public virtual void Start() => this.rez_freq = 0.2f;

    public virtual void ResetFreq() => this.rez_freq = 0.2f;

    public virtual void StartRezzing()
    {
        // InvokeRepeating fixes the interval when it is called. This is why IncrementDifficulty
        // cancels Rez and schedules it again rather than only changing rez_freq.
        this.InvokeRepeating("Rez", this.rez_freq, this.rez_freq);
        this.InvokeRepeating("BonusRez", 2f, 2f);
        this.InvokeRepeating("IncrementDifficulty", 2.5f, 2.5f);
    }

    public virtual void StopRezzing()
    {
        this.CancelInvoke("Rez");
        this.CancelInvoke("IncrementDifficulty");
        this.CancelInvoke("BonusRez");
    }

    public virtual void IncrementDifficulty()
    {
        // Takes 0.005 off the interval per tick until it is 0.035 or less. From 0.2 that is about
        // 33 ticks, roughly 82 seconds at 2.5 seconds per tick, with float rounding deciding the
        // last step.
        if (!(this.rez_freq <= 0.035f))
        {
            UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("diff: ", this.rez_freq));
            this.rez_freq -= 0.005f;
            this.CancelInvoke("Rez");
            this.InvokeRepeating("Rez", this.rez_freq, this.rez_freq);
        }
    }

    public virtual void Rez()
    {
        // While warmUpDistance is set, the Rez timer keeps running but spawns nothing.
        if (!this.warmUpDistance)
        {
            if (this.mainSteering.crooked == 1)
            {
                // The integer Range excludes its maximum, so each axis tilts from -15 to 14
                // degrees when mainSteering.crooked is 1.
                this.kwaternion = Quaternion.Euler(UnityEngine.Random.Range(-15, 15), UnityEngine.Random.Range(-15, 15), UnityEngine.Random.Range(-15, 15));
            }
            else
            {
                this.kwaternion = Quaternion.identity;
            }

            // X comes from the LGC generator output minus 400, shared by seed. Y is 0, and Z is
            // 380 units ahead of the current position.
            UnityEngine.Object.Instantiate(this.multiPlayerObstacle, this.mainSteering.obecna_pozycja + new Vector3(this.LGC.LGC_rand(this.seed, 13, 7, 817) - 400, 0f, 380f), this.kwaternion);
        }
    }

    public virtual void BonusRez()
    {
        // Three pickups are placed at increasing distances (470, 560, 600), 2 units up. Each X is
        // the BonusLCG output with modulus 511 minus 249.
        UnityEngine.Object.Instantiate(this.slowmo_gameobject, this.mainSteering.obecna_pozycja + new Vector3(this.BonusLCG.LGC_rand(this.seed, 13, 7, 511) - 249, 2f, 470f), Quaternion.identity);
        UnityEngine.Object.Instantiate(this.immune_gameobject, this.mainSteering.obecna_pozycja + new Vector3(this.BonusLCG.LGC_rand(this.seed, 13, 7, 511) - 249, 2f, 560f), Quaternion.identity);
        UnityEngine.Object.Instantiate(this.points_gameobject, this.mainSteering.obecna_pozycja + new Vector3(this.BonusLCG.LGC_rand(this.seed, 13, 7, 511) - 249, 2f, 600f), Quaternion.identity);
        // When mainSteering's event flag is set, a fourth cube is added at Z 600. Its X comes from
        // a narrower modulus of 211, minus 107.
        if (this.mainSteering.nvidia_event)
        {
            UnityEngine.Object.Instantiate(this.nvidia_cube, this.mainSteering.obecna_pozycja + new Vector3(this.BonusLCG.LGC_rand(this.seed, 13, 7, 211) - 107, 1.9f, 600f), Quaternion.identity);
        }
    }
}

/*
 * Runs a reward wheel for the current level. Start sets two prizes from LevelManager.LevelInt and
 * starts the spin. Update eases the wheel up to a random speed and, once a stop is requested,
 * slows it and picks a reward band from the final angle. StartGirar is a single button handler
 * whose effect follows the girando, parando and parado flags: start, stop, then collect or close.
 * Collecting spawns diamond objects on a repeating timer until the prize counter reaches zero,
 * then saves and brings MyButtons back.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class RouletteScript : MonoBehaviour {
    public Image Girador;
    public float velocidadGiro;
    /// <summary>
    /// girando, parando and parado turn true in that order (spinning, stop requested, settled), and
    /// together they select what StartGirar does.
    /// </summary>
    public bool girando;
    public bool parando;
    public bool parado;
    public float actualgirospeed;
    /// <summary>
    /// Set once the wheel settles: 1 pays SmallRew, 3 pays BigRew, and 2 and 4 only close the
    /// panel.
    /// </summary>
    public int rew;
    public Text BigText;
    /// <summary>
    /// Diamonds carried by each spawned object, kept as a float so a large prize can be split into
    /// about 20 steps.
    /// </summary>
    public float RewToGive;
    public LevelManager MainScript;

    public int SmallRew;
    public int BigRew;
    public Text SmallRewText;
    public Text BigRewText;
    public Image SmallDiamond;
    public Image BigDiamond;
    public GameObject SpinAgainForVideo;
    public GameObject DiamondPrefab;
    public Transform DiamondTarget;
    public GameObject[] MyButtons;

    public GameObject Shopp;
    public GameObject ShoppDiamondsWindow;

    public ChestsScript bloqueador;

    private void Start() {
        SmallRew = LevelManager.LevelInt;
        BigRew   = LevelManager.LevelInt * 2;

        SmallRewText.text = "" + SmallRew;
        BigRewText.text   = "" + BigRew;

        if (!girando && !parando && !parado) {
            girando    = true;
            parando    = false;
            // Random.Range with int arguments returns an int in [20, 30), so the target is 20 to
            // 29 degrees per frame.
            velocidadGiro = UnityEngine.Random.Range(20, 30);
            BigText.text = ScriptLocalization.Get("Stop");
        }
    }

    // Update is called once per frame
    private void Update() {
        if (girando && !parando) {
            gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            // A factor of 0.5 halves the gap each frame: from 0 toward 24 the speed goes 12, 18,
            // 21 and so on.
            actualgirospeed = Mathf.Lerp(actualgirospeed, velocidadGiro, 0.5f);
            Girador.transform.localEulerAngles = new Vector3(0,
                                                             0,
                                                             Girador.transform.localEulerAngles.z + actualgirospeed);
        } else if (girando && parando) {
            // Each frame this keeps 95% of the speed, so from 24 it takes roughly 200 frames to
            // fall below the 0.001 threshold.
            actualgirospeed = Mathf.Lerp(actualgirospeed, 0, 0.05f);
            Girador.transform.localEulerAngles = new Vector3(0,
                                                             0,
                                                             Girador.transform.localEulerAngles.z + actualgirospeed);

            // The !parado guard makes the band check and the respin offer happen once per stop.
            if (actualgirospeed <= 0.001f&&!parado) {
                // localEulerAngles.z is in [0, 360), so the four bands cover the circle. Angles of
                // exactly 45 or 315 count as band 1, and 135 or 225 as band 3; for example, z =
                // 100 gives band 4.
                if (Girador.transform.localEulerAngles.z >= 315 || Girador.transform.localEulerAngles.z <= 45) {
                    rew = 1;
                    BigText.text = ScriptLocalization.Get("Collect");
                } else if (Girador.transform.localEulerAngles.z > 45 && Girador.transform.localEulerAngles.z < 135) {
                    rew = 4;
                    BigText.text = ScriptLocalization.Get("Close");
                }
                else if (Girador.transform.localEulerAngles.z >= 135 && Girador.transform.localEulerAngles.z <= 225) {
                    rew = 3;
                    BigText.text = ScriptLocalization.Get("Collect");
                }
                else if (Girador.transform.localEulerAngles.z > 225 && Girador.transform.localEulerAngles.z < 315) {
                    rew = 2;
                    BigText.text = ScriptLocalization.Get("Close");
                }

                SpinAgainForVideo.SetActive(true);
                parado = true;
            }else if (actualgirospeed<-0.01f &&parado) {
                parado = false;
            }
        }
    }

    public void StartGirar() {
        
        SpinAgainForVideo.GetComponent<Image>().color = Color.white;
        SpinAgainForVideo.transform.GetChild(1).GetComponent<Image>().color = new Color(1, 0.42f, 0.08f, 1);


        // The else-if means each press advances one step only. parado is set only by Update, so
        // the checks below can't pass on the same press that requests the stop.
        if (!girando && !parando && !parado) {
            girando    = true;
            parando    = false;
            velocidadGiro = UnityEngine.Random.Range(20, 30);
            BigText.text = ScriptLocalization.Get("Stop");
        } else if (girando && !parando) {
            parando = true;
            BigText.text = ScriptLocalization.Get("Wait...");
        }

        // A press after the wheel settles on band 2 or 4 slides this panel out and restores
        // MyButtons without paying anything.
        if (girando && parando && parado && rew == 4 || girando && parando && parado && rew == 2) {
            GetComponent<GAui>().MoveOut();
            for (int i = 0; i < MyButtons.Length; i++) {
                MyButtons[i].SetActive(true);
                MyButtons[i].GetComponent<GAui>().MoveIn();
            }
            bloqueador.bloqueador.SetActive(false);
            
        } else if (girando && parando && parado && rew == 1||girando && parando && parado && rew == 3) {
            
            GiveReward();
            
            bloqueador.bloqueador.SetActive(false);

        }
    }

    public void SpinAgain() {
        // A respin costs LevelInt diamonds. Without enough diamonds, the shop opens on its
        // diamonds window instead.
        if (DataSaveManager.diamonds >= LevelManager.LevelInt) {
            girando    = true;
            parando    = false;
            // Clearing parado lets Update pick a new band after the next stop.
            parado     = false;
            velocidadGiro = UnityEngine.Random.Range(20, 30);
            BigText.text = ScriptLocalization.Get("Stop");

            DataSaveManager.diamonds -= LevelManager.LevelInt;
            TopBarControl.UpdateTopBar();
        } else {
            
            Shopp.SetActive(true);
            ShoppDiamondsWindow.SetActive(true);
        }
    }
    
    public void SpinAgainVideo() {
        girando    = true;
        parando    = false;
        parado     = false;
        velocidadGiro = UnityEngine.Random.Range(20, 30);
        BigText.text = ScriptLocalization.Get("Stop");
    }

    private void GiveReward() {
        

        if (rew == 1) {
            

            // At 20 or less each object carries 1 diamond. Above that the prize is split into
            // about 20 parts; for example, SmallRew 60 gives 3 per object over 20 ticks.
            if (SmallRew <= 20) {
                RewToGive = 1;
                // The first call comes after 0.1 s and then repeats every 0.01 s until the counter
                // hits zero and cancels it.
                InvokeRepeating("GetSmallRewards", 0.1f, 0.01f);
                BigText.transform.parent.gameObject.SetActive(false);
            } else {
                RewToGive = SmallRew / 20f;
                InvokeRepeating("GetSmallRewards", 0.1f, 0.01f);
                BigText.transform.parent.gameObject.SetActive(false);
            }
        } else if (rew == 3) {
            

            if (BigRew <= 20) {
                RewToGive = 1;
                InvokeRepeating("GetBigRewards", 0.1f, 0.01f);
                BigText.transform.parent.gameObject.SetActive(false);
            } else {
                RewToGive = BigRew / 20f;
                InvokeRepeating("GetBigRewards", 0.1f, 0.01f);
                // On this path the text panel is moved out through GAui instead of being
                // deactivated.
                BigText.transform.parent.GetComponent<GAui>().MoveOut();
            }
        }
    }

    private void GetSmallRewards() {
        GameObject myDiamond = Instantiate(DiamondPrefab,
                                           SmallDiamond.transform.position,
                                           Quaternion.identity);
        // Parented to SmallDiamond first, so the copied offsets and unit scale apply within that
        // frame. It is moved under this object at the end.
        myDiamond.transform.SetParent(SmallDiamond.transform);
        myDiamond.GetComponent<RectTransform>().offsetMax = SmallDiamond.GetComponent<RectTransform>().offsetMax;
        myDiamond.GetComponent<RectTransform>().offsetMin = SmallDiamond.GetComponent<RectTransform>().offsetMin;
        myDiamond.transform.localScale                    = new Vector3(1f, 1f, 1f);
        myDiamond.GetComponent<DiamondMove>().Target      = DiamondTarget;
        // Uses the same rounded amount that is subtracted from SmallRew below.
        myDiamond.GetComponent<DiamondMove>().PointsToGive = Mathf.RoundToInt(RewToGive);
        myDiamond.transform.SetParent(gameObject.transform);

        SmallRew -= Mathf.RoundToInt(RewToGive);
        SmallRewText.text = "" + SmallRew;
        // The last step can overshoot. For example, 45 gives a rounded step of 2, so the 23rd tick
        // reaches -1, which is clamped to 0.
        if (SmallRew <= 0) {
            SmallRew = 0;
            SmallRewText.text = "" + SmallRew;
            BigRewText.text   = "" + BigRew;
            CancelInvoke("GetSmallRewards");
            GetComponent<GAui>().MoveOut();
            
            // Saved only once, after the timer is cancelled.
            DataSaveManager.SaveData();
            for (int i = 0; i < MyButtons.Length; i++) {
                MyButtons[i].SetActive(true);
                MyButtons[i].GetComponent<GAui>().MoveIn();
            }
        }
    }

    /// <summary>
    /// Mirrors GetSmallRewards, using BigDiamond, BigRew and BigRewText.
    /// </summary>
    private void GetBigRewards() {
        GameObject myDiamond = Instantiate(DiamondPrefab,
                                           BigDiamond.transform.position,
                                           Quaternion.identity);
        myDiamond.transform.SetParent(BigDiamond.transform);
        myDiamond.GetComponent<RectTransform>().offsetMax = BigDiamond.GetComponent<RectTransform>().offsetMax;
        myDiamond.GetComponent<RectTransform>().offsetMin = BigDiamond.GetComponent<RectTransform>().offsetMin;
        myDiamond.transform.localScale                    = new Vector3(1f, 1f, 1f);
        myDiamond.GetComponent<DiamondMove>().Target      = DiamondTarget;
        myDiamond.GetComponent<DiamondMove>().PointsToGive = Mathf.RoundToInt(RewToGive);
        myDiamond.transform.SetParent(gameObject.transform);

        // Overshoot is handled the same way: the counter is clamped to 0 once it passes zero.
        BigRew -= Mathf.RoundToInt(RewToGive);
        BigRewText.text = "" + BigRew;
        if (BigRew <= 0) {
            BigRew = 0;
            SmallRewText.text = "" + SmallRew;
            BigRewText.text   = "" + BigRew;
            CancelInvoke("GetBigRewards");
            GetComponent<GAui>().MoveOut();
            
            DataSaveManager.SaveData();
            for (int i = 0; i < MyButtons.Length; i++) {
                MyButtons[i].SetActive(true);
                MyButtons[i].GetComponent<GAui>().MoveIn();
            }
        }
    }
}

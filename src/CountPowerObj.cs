/*
 * Drives the end-of-level score meter. At wake it reads the boss HP for the current scene, raises
 * the achievement marker by that HP, and splits each number block's children into one light and
 * its digit pieces. IniCountPowerObj resets the pointer and dims every block; StartLighting then
 * runs a coroutine that lights one block per score point, steps the pointer up, and finally picks
 * win or lose from score against boss HP. Meanwhile Update eases the camera toward the tracked
 * height _y while the camera state is Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnumResources;
public class CountPowerObj : MonoBehaviour
{
    public static CountPowerObj Instance;
    public List<Transform> LightTrans = new List<Transform>();
    /// <summary>
    /// Awake adds one inner list per AllNums block, at the same index as its light in LightTrans;
    /// the 49 is only an initial capacity, but index 48 is treated as the top block.
    /// </summary>
    public List<List<Transform>> NumTrans = new List<List<Transform>>(49);
    public Material[] LightOnSglow;
    public Material[] NumLightOnSglow;
    public Material[] CrownSglows;
    public Material[] OffMater;
    public Transform[] CrownTranforms;


    public Transform[] AllNums;             //用于计分显示的数字

    public Transform PointTrans;            //指针transtorm    

    public Transform LevelAchievementTrans;

    public float FirstStepTime;
    public float SecondStepTime;
    public float ThirdStepTime;

    private Transform CameraTrans;

    public ConfigDataObj configDataObj;
    int BossHp;


    float _y;

    private Vector3 PointTransIniPos;

    public Animator Anim;

    private void Awake()
    {
        PointTransIniPos = PointTrans.position;
        Instance = this;
        // Level data is indexed by build index minus one, so the scene at build index 1 reads
        // LevelDatas[0], and a scene at build index 0 would index -1.
        int index= UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1;
        BossHp = configDataObj.LevelDatas[index].BossHp;

        CameraTrans = CameraControler.Instance.transform;

        // BossHp / 20 is integer division, so the marker moves one 2.1-unit step per full 20 HP:
        // BossHp 50 gives 2 * 2.1 = 4.2, BossHp 39 gives 2.1.
        float addition = configDataObj.LevelDatas[index].BossHp / 20 * 2.1f;
        LevelAchievementTrans.position = new Vector3(LevelAchievementTrans.position.x, LevelAchievementTrans.position.y + addition, LevelAchievementTrans.position.z);

        for (int i=0;i< AllNums.Length;i++)
        {
            NumTrans.Add(new List<Transform>());
        }

        // The first child of each block is its light; every later child is a digit piece of the
        // same block.
        for (int i=0;i<AllNums.Length;i++)
        {
            for (int j=0;j<AllNums[i].childCount;j++)
            {
                if (j == 0)
                {
                    LightTrans.Add(AllNums[i].transform.GetChild(j));
                }
                else
                {
                    NumTrans[i].Add(AllNums[i].transform.GetChild(j));
                }
            }
        }
    }

    public void IniCountPowerObj()
    {
        PointTrans.position = PointTransIniPos;

        for (int i = 0; i < LightTrans.Count; i++)
        {
            LightTrans[i].GetComponent<MeshRenderer>().material = OffMater[0];
        }
        for (int i= 0; i < NumTrans.Count; i++)
        {
            for (int j = 0; j < NumTrans[i].Count; j++)
            {
                NumTrans[i][j].GetComponent<MeshRenderer>().material = OffMater[1];
            }
        }
        // _y is the height Update eases the camera toward once the state is Win.
        _y = CameraTrans.position.y+2.1f;
    }

    public void StartLighting(int Score)
    {
        // The target starts 4.2 above the camera and then rises 2.1 per lit block, matching the
        // pointer's steps.
        _y = CameraTrans.position.y + 4.2f;
        StartCoroutine("CountNumLighting", Score);
    }

    IEnumerator CountNumLighting(int score)
    {
        int JudgeScore = score;

        int index=0;

        // Each pass lights block index, waits, dims it and advances the pointer. For score 3,
        // blocks 0, 1 and 2 light in turn, with waits SecondStepTime, SecondStepTime,
        // ThirdStepTime, leaving index at 3.
        while (score > 0)
        {

            LightTrans[index].GetComponent<MeshRenderer>().material = LightOnSglow[1];

            for (int i = 0; i < NumTrans[index].Count; i++)
            {
                NumTrans[index][i].GetComponent<MeshRenderer>().material = NumLightOnSglow[1];
            }

            // The wait depends on points still left: more than 4 uses FirstStepTime, 2 to 4
            // SecondStepTime, and the last point ThirdStepTime.
            if (score<=1)
            {
                yield return new WaitForSeconds(ThirdStepTime);
            }
            else if (score > 1&&score<=4)
            {
                yield return new WaitForSeconds(SecondStepTime);
            }
            else if (score > 4)
            {
                yield return new WaitForSeconds(FirstStepTime);
            }
            AudioController.Instance.PlayEffect(Auido_Effect.Props_JLQ_01, true);

            LightTrans[index].GetComponent<MeshRenderer>().material = LightOnSglow[0];

            for (int i = 0; i < NumTrans[index].Count; i++)
            {
                NumTrans[index][i].GetComponent<MeshRenderer>().material = NumLightOnSglow[0];
            }

            PointTrans.position += new Vector3(0, 2.1f, 0);
            _y += 2.1f;
            index++;
            score--;
        }

        print(JudgeScore);
        // Win rule: twice the score must reach BossHp / 10 (integer division). BossHp 100 gives
        // 10, so a score of 5 or more wins.
        if (JudgeScore * 2 >= BossHp/10)
        {
            AudioController.Instance.PlayEffect(Auido_Effect.Challenge_victory, true);
        }
        // After the loop index equals the score, so the block above the last stepped one stays
        // lit; score 0 lights block 0. LightTrans and NumTrans need more than score entries.
        LightTrans[index].GetComponent<MeshRenderer>().material = LightOnSglow[1];
        // Reaching block 48 flashes it for 0.2 s and then lights the crowns; any lower block just
        // stays lit.
        if(index==48)
        {
            _y += 2.1f;
            for (int i = 0; i < NumTrans[index].Count; i++)
            {
                NumTrans[index][i].GetComponent<MeshRenderer>().material = NumLightOnSglow[1];
                AudioController.Instance.PlayEffect(Auido_Effect.Props_JLQ_01,true);
            }

            yield return new WaitForSeconds(0.2f);
            LightTrans[index].GetComponent<MeshRenderer>().material = LightOnSglow[0];

            for (int i = 0; i < NumTrans[index].Count; i++)
            {
                NumTrans[index][i].GetComponent<MeshRenderer>().material = NumLightOnSglow[0];
            }

            SetCrownSglow();
        }
        else
        {
            for (int i = 0; i < NumTrans[index].Count; i++)
            {
                NumTrans[index][i].GetComponent<MeshRenderer>().material = NumLightOnSglow[1];
            }
        }

        yield return new WaitForSeconds(1f);
        // On a win, switching the camera state to End stops Update's follow, then the win panel
        // opens three seconds later.
        if (JudgeScore * 2 >= BossHp/10)
        {
            CameraControler.Instance.GameState_Camera = PlayerControler.GameState.End;
            yield return new WaitForSeconds(3f);
            UIManegerMent.Instance.ShowWin();
        }
        else
        {
            AudioController.Instance.PlayEffect(Auido_Effect.Challenge_failed, true);
            PlayerControler.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Lose_01);
            UIManegerMent.Instance.ShowLosePanel();
        }
        yield return 0;
    }

    public void SetCrownSglow()
    {
        for (int i=0;i<CrownTranforms.Length;i++)
        {
            // Crown materials pair with crowns by index, so CrownSglows needs at least as many
            // entries as CrownTranforms.
            CrownTranforms[i].GetComponent<MeshRenderer>().material= CrownSglows[i];
        }
    }
    private void Update()
    {
        if (CameraControler.Instance.GameState_Camera==PlayerControler.GameState.Win)
        {
            // Only y moves; the factor 0.2 is applied per frame, so the easing speed depends on
            // frame rate.
            CameraTrans.position = Vector3.Lerp(CameraTrans.position, new Vector3(CameraTrans.position.x, _y, CameraTrans.position.z), 0.2f);
        }
    }
}

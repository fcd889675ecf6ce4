/*
 * Picks one of five backgrounds at wake from a 0 to 99 roll against rising thresholds, then spawns
 * that background, sets the skybox and turns on fog with the matching colour.
 */
using UnityEngine;

public class SkyController : MonoBehaviour
{
    public Material[] SkyBoxes;
    public GameObject[] BGGObjs;
    public Color[] SkyColors;
    public int Chance_1;
    public int Chance_2;
    public int Chance_3;
    public int Chance_4;
    public int Change_5;

    public Skybox _Skybox;

    private void Awake()
    {
        int random = Random.Range(0, 100);

        // The thresholds must ascend: with 20, 40, 60, 80 a roll of 45 gives index 2, and any roll
        // from Chance_4 up gives 4.
        if (random < Chance_1)
        {
            random = 0;
        }
        else if(random >= Chance_1 && random < Chance_2)
        {
            random = 1;

        }
        else if (random >= Chance_2 && random < Chance_3)
        {
            random = 2;
        }
        else if (random >= Chance_3 && random < Chance_4)
        {
            random = 3;
        }
        else
        {
            random = 4;
        }

        Instantiate(BGGObjs[random]);

        _Skybox.material = SkyBoxes[random];

        RenderSettings.fog = true;

        RenderSettings.fogColor = SkyColors[random];
    }

}

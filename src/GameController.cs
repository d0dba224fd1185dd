/*
 * Applies the player's chosen skins when a match scene loads. It reads the background, character
 * and ball skin indices from GameInfo, adds one to each to get a resource folder number, and loads
 * the sprites from Resources by path. The effect option turns the effect box on or off, and when
 * it is on, the particle prefabs for that background are spawned. ResetPosition stops the puck and
 * places it on one of three anchor transforms.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{
    public SpriteRenderer GameBack;

    public SpriteRenderer player1;
    public SpriteRenderer player1_Shadow;

    public SpriteRenderer player2;
    public SpriteRenderer player2_Shadow;

    public SpriteRenderer _puck;
    public SpriteRenderer puck_Shadow;
    public Transform puckOnMiddle;
    public Transform puckOnTop;
    public Transform puckOnBottom;

    public GameObject EffBox;
    public static GameObject CharShowObject;

       private GameObject[] Effect = new GameObject[10];

    private void Awake()
    {
        // Saved indices start at 0 while resource folders start at 1, so index 0 loads from
        // "Skin/1/...".
        int back = GameInfo.ins.GameBackSkin + 1;
        int character = GameInfo.ins.GameCharSkin + 1;
        int ball = GameInfo.ins.GameBallSkin + 1;

        // The puck shadow starts hidden, and BallShadowSet turns it back on only for ball skins
        // that have one.
        puck_Shadow.gameObject.SetActive(false);

       

            // Both mallets come from the same character folder and differ only by file name.
            player1.sprite = Resources.Load<Sprite>("Skin/"+character+"/Player/Mallet1");
            player2.sprite = Resources.Load<Sprite>("Skin/"+character+"/Player/Mallet2");

            player1_Shadow.sprite = Resources.Load<Sprite>("Skin/"+character+"/Player/Mallet1_shadow");
            player2_Shadow.sprite = Resources.Load<Sprite>("Skin/"+character+"/Player/Mallet2_shadow");

        BallShadowSet(ball);

        GameBack.sprite = Resources.Load<Sprite>("Skin/" + back + "/Background/NormalBG");

        // When Option_Eff is 0, BackEffect is never called, so no particle prefabs are created.
        if (GameInfo.ins.Option_Eff == 0)
        {
            EffBox.SetActive(false);
        }
        else
        {
            EffBox.SetActive(true);
            BackEffect(back);
        }
        

  
    }
    
    /// <summary>
    /// puckPos selects the anchor: 1 is top, 0 is middle and -1 is bottom. Any other value still
    /// stops the puck but leaves it where it is.
    /// </summary>
    public void ResetPosition(int puckPos)
    {
        // Velocity is cleared first so the puck does not keep sliding from its new spot.
        _puck.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        switch(puckPos)
        {
            case(1):
                _puck.transform.position = puckOnTop.position;
                break;
            case(0):
                _puck.transform.position = puckOnMiddle.position;
                break;
            case(-1):
                _puck.transform.position = puckOnBottom.position;
                break;
        }
    }

    private void BallShadowSet(int _index)
    {
        _puck.sprite = Resources.Load<Sprite>("Skin/"+ _index+"/Player/Puck");

        // Ball skins 4, 8 and 10 get an extra layer, loaded from that folder's
        // Background/NormalBG_Light rather than from the Player folder.
        switch (_index)
        {
            case (8):
            case (10):
            case (4):

                puck_Shadow.gameObject.SetActive(true);
                puck_Shadow.sprite = Resources.Load<Sprite>("Skin/" + _index + "/Background/NormalBG_Light");

                break;
        }
    }

    private void BackEffect (int _index)
    {
        // Destroys effects from any earlier call so repeated calls do not stack prefabs.
        for (int i = 0; i < 10; i++)
        {
            Destroy(Effect[i]);
        }

        // Each background spawns zero, one or two prefabs. Backgrounds 6 and 7 share the twinkle
        // effect, and indices with no case, such as 1, 5 or 9, spawn nothing.
        switch (_index)
        {
            case (2):
                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Smoke"));
                // Setting the name replaces the "(Clone)" suffix that Instantiate adds.
                Effect[0].name = "Effect_Smoke";

                // Only background 2 tints its smoke to white; background 3 keeps the prefab's own
                // colour.
                Effect[0].GetComponent<ParticleSystem>().startColor = new Color(1,1,1);
                break;

            case (3):
                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Smoke"));
                Effect[0].name = "Effect_Smoke";
                Effect[1] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_rain"));
                Effect[1].name = "Effect_rain";

                break;

            case (4):
                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_WaterPlane"));
                Effect[0].name = "Effect_WaterPlane";

                break;
                   
            case (6):
            case(7):

                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Twinkle"));
                Effect[0].name = "Effect_Twinkle";

                break;
                   


            case (8):

                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Smoke_2"));
                Effect[0].name = "Effect_Smoke_2";

                break;

                   

            case (10):

                Effect[0] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Dust"));
                Effect[0].name = "Effect_Dust";
                Effect[1] = Instantiate(Resources.Load<GameObject>("Prefabs/Bakc_Effect/Effect_Smoke_3"));
                Effect[1].name = "Effect_Smoke_3";

                break;

            default:
                break;
        }

    }



}

/*
 * Holds shared constants: scene names for loading, object tags, the base AI cooldown in seconds, a
 * winning score of 5 and sound clip names.
 */
using UnityEngine;

public class Constants
{
    //씬 이름
    public const string LOGO_SCENE = "Logo";
    public const string TITLE_SCENE = "Title";
    /// <summary>
    /// Scene names must match the scene assets exactly, or SceneManager.LoadScene cannot find them.
    /// </summary>
    public const string LEVEL_SELECT_SCENE = "Level Select";
    public const string GAME_1PLAY_SCENE = "1PlayerMode";
    public const string GAME_2PLAY_SCENE = "2PlayerMode";
    public const string SKIN_SHOP = "SkinShop";

    //태그

    public const string PLAYER_TAG = "Player";
    public const string AIPLAYER_TAG = "AIPlayer";
    public const string PUCK_TAG = "Puck";
    public const string WALL_TAG = "Wall";
    public const string ATTACK_AREA_TAG = "AttackArea";

    // 시간
    public const float COOLDOWN= 1f;

    // 점수
    public const int SCORE_TO_WIN = 5;

    // 사운드
    public const string SOUND_CLICK = "buttonClick";
    public const string SOUND_PUCK_HIT = "hitPuck";
    public const string SOUND_SCORE = "score";
    public const string SOUND_TITLE = "GlowPingPong";
}

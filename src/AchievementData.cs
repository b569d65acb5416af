/*
 * Holds the achievement list as a ScriptableObject asset and maps an achievement's array index to
 * a reaction in the scene. AchievementSpecialEffect is the entry point: it goes on only for
 * entries whose achieved flag is set, and DisplayEffect then runs the GameManager call tied to
 * that index, such as a belly stage, a dress controller or a character that appears.
 * AchievementUnity uses the same index, so the order of the achievements array and the case
 * numbers here must stay in step.
 */
using UnityEngine;

[CreateAssetMenu]
public class AchievementData : ScriptableObject
{
    /// <summary>
    /// Indexed directly by achievement number; the case labels in DisplayEffect refer to positions
    /// in this array, so reordering or inserting entries changes which reaction each achievement
    /// triggers.
    /// </summary>
    public AchievementClass[] achievements;
    public Sprite unknownAchievement;
    /// <summary>
    /// Conditional way for special reactions
    /// </summary>
    public void AchievementSpecialEffect(int index)
    {
        // An index outside the array throws IndexOutOfRangeException here, and an entry whose
        // achieved flag is false gives no reaction.
        if (achievements[index].achieved)
        {
            DisplayEffect(index);
        }
    }

    private void DisplayEffect(int index)
    {
        // Indices with no case, such as 0 to 3, do nothing. Belly stages climb with the index: 6,
        // 11, 16, 20, 26, 30, 34, 37, 41 and 48 pass stages 0 through 9.
        switch (index)
        {
            case 4:
                GameManager.instance.CursorTurnHoof();
                break;
            case 5:
                GameManager.instance.NewCharacterAppears(GameManager.instance.roach, GameManager.instance.roachOriginalPos);
                break;
            case 6:
                GameManager.instance.CharacterBellyGrows(0);
                break;
            case 10:
                GameManager.instance.NewCharacterAppears(GameManager.instance.fatlady, GameManager.instance.fatladyOriginalPos);
                break;
            case 11:
                GameManager.instance.CharacterBellyGrows(1);
                break;
            case 15:
                GameManager.instance.NewCharacterAppears(GameManager.instance.cow, GameManager.instance.cowOriginalPos);
                break;
            case 16:
                GameManager.instance.CharacterBellyGrows(2);
                break;
            case 17:
                GameManager.instance.ChangeCharacterDress(GameManager.instance.suasagecoatController);
                break;
            case 20:
                GameManager.instance.CharacterBellyGrows(3);
                break;
            case 21:
                GameManager.instance.ChangeCharacterDress(GameManager.instance.glassesCharacterController);
                break;
            case 22:
                GameManager.instance.ChangeCharacterDress(GameManager.instance.hatCharacterController);
                break;
            case 24:
                GameManager.instance.NewCharacterAppears(GameManager.instance.radio, GameManager.instance.radioOriginalPos);
                break;
            case 25:
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                break;
            case 26:
                GameManager.instance.CharacterBellyGrows(4);
                break;
            // Rooster cases 28, 36, 43, 47 and 48 set hitCount to 1 through 5 and need
            // Rooster.instance to exist when they run. When several are replayed in ascending
            // index order at start-up, the highest achieved one wins; with 28 and 36 achieved,
            // hitCount ends at 2.
            case 28:
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                GameManager.instance.roosterWillHit = true;
                Rooster.instance.hitCount = 1;
                break;
            case 30:
                GameManager.instance.CharacterBellyGrows(5);
                break;
            case 31:
                GameManager.instance.NewCharacterAppears(GameManager.instance.pig, GameManager.instance.pigOriginalPos);
                break;
            case 32:
                GameManager.instance.NewCharacterAppears(GameManager.instance.matchesFly, GameManager.instance.matchesFlyOriginalPos);
                break;
            case 33:
                GameManager.instance.NewCharacterAppears(GameManager.instance.broomRider, GameManager.instance.broomRiderOriginalPos);
                break;
            case 34:
                GameManager.instance.CharacterBellyGrows(6);
                break;
            case 36:
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                GameManager.instance.roosterWillHit = true;
                Rooster.instance.hitCount = 2;
                break;
            case 37:
                GameManager.instance.CharacterBellyGrows(7);
                break;
            case 41:
                GameManager.instance.CharacterBellyGrows(8);
                break;
            case 43:
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                GameManager.instance.roosterWillHit = true;
                Rooster.instance.hitCount = 3;
                break;
            case 47:
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                GameManager.instance.roosterWillHit = true;
                Rooster.instance.hitCount = 4;
                break;
            // Index 48 runs both the last belly stage and the fifth rooster hit.
            case 48:
                GameManager.instance.CharacterBellyGrows(9);
                GameManager.instance.NewCharacterAppears(GameManager.instance.rooster, GameManager.instance.roosterOriginalPos);
                GameManager.instance.roosterWillHit = true;
                Rooster.instance.hitCount = 5;
                break;
            case 49:
                GameManager.instance.BoomAndCurtainFalls();
                break;


        }
    }

}

/// <summary>
/// Serializable so the inspector can edit entries inside the AchievementData array; achieved is
/// also written at runtime by AchievementUnity.OpenAchievement.
/// </summary>
[System.Serializable]
public class AchievementClass
{
    public string name;
    public Sprite sprite;
    public bool achieved;
}

/*
 * Lists the sound effects in a fixed order; AudioController turns a member into its clip by
 * loading the resource with that member's name, so a member with no matching clip loads null.
 */
namespace EnumResources
{
    /// <summary>
    /// 音效，名字即资源名。PlayerControler 用数值 5 到 9 选跳跃音效、10 到 15 选跑步音效，这些位置不能改。
    /// </summary>
    public enum Auido_Effect
    {
        BG_Props_JG04_button,
        Car_explosion_01,
        Challenge_failed,
        Challenge_victory,
        ChangeColor_01,
        /// <summary>
        /// Counting from BG_Props_JG04_button at 0, char_jump_01 is 5 and char_run_01 is 10;
        /// inserting any member above them shifts both ranges.
        /// </summary>
        char_jump_01,
        char_jump_02,
        char_jump_03,
        char_jump_04,
        char_jump_05,
        char_run_01,
        char_run_02,
        char_run_03,
        char_run_04,
        char_run_05,
        char_run_06,
        char_run_onwater_01,
        char_slide_01,
        char_die_01,
        char_diebyclown_01,
        char_clowndie_01,
        Countdown_02,
        Countdown_bell_01,
        Countdown_bell_02,
        HitSound_01,
        HitSound_02,
        Hit_car_01,
        Hit_car_02,
        Hit_car_03,
        Hit_car_04,
        Hit_car_05,
        Hit_car_06,
        Main_StoringPower_01,
        Pick_Kettlebell_01,
        Pick_KettlebellWrong_01,
        Pick_diamond_01,
        Pick_Key_01,
        Props_JLQ_01,
        Victory_Fireworks
    }
}

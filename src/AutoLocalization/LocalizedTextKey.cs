// LocalizedTextKey: the keys of the text table
// (Resources/LocalizationData.json), in the table's order. "empty" is the blank row.
namespace AutoLocalization
{
    public enum LocalizedTextKey
    {
        empty,
        menu_new_game,
        menu_resume,
        menu_training,
        menu_options,
        menu_credits,
        menu_quit,
        menu_language,
        story_chapter_1,
        story_level_name_1,
        story_text_1,
        story_chapter_2,
        story_level_name_2,
        story_text_2,
        end_story_chapter,
        end_story_level_name,
        end_story_text,
        tutorial_move,
        tutorial_camera,
        tutorial_flashlight_swap,
        tutorial_shoot,
        tutorial_grenade,
        tutorial_buddy,
        tutorial_interact,
        tutorial_final,
        objective_kill_zombies,
        objective_find_documents,
        objective_rescue_hostage,
        line_document_found,
        line_hostage_rescued,
        line_mission_finished,
        prompt_take_item,
        prompt_open_door,
        prompt_use_switch,
        prompt_take_supplies,
        prompt_rescue_hostage,
        ending_boat
    }
}

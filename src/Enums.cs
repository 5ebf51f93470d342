/// <summary>
/// Integer identifiers for scenes, main-menu items and board-size choices; the choose_level values
/// 0–2 equal the board indexes of DB.ml_spr_puzzles.
/// </summary>
public class Enums {
	
	// scene
	public const int scene_MainMenu = 0;
	public const int scene_ChooseLevel = 1;
	public const int scene_ChooseMap = 2;
	public const int scene_Game = 3;
	public const int scene_PauseMenu = 4;
	
	// menu item
	public const int main_menu_item_play = 0;
	public const int main_menu_item_sound = 1;
	public const int main_menu_item_rate = 2;
	public const int main_menu_item_site = 3;

	// choose level_item
	public const int choose_level_2_2 = 0;
	public const int choose_level_3_3 = 1;
	public const int choose_level_4_4 = 2;
	
}

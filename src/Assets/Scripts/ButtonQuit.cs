// the pause menu's buttons slide in and away as PanelRate does
public class ButtonQuit : PanelRate
{
}

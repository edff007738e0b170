// the tutorial text: appears (scales) through AnimatedObject.OnAppear
public class TextTutorial : AnimatedObject
{
}

// Stand-in for Amplify Color's AmplifyColorEffect: the camera component of the colour grading
// effect; all its state is in AmplifyColorBase.
public class AmplifyColorEffect : AmplifyColorBase
{
}

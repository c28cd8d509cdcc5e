namespace GALREVAN.UserMng.Navigation.Apis
{
    // Only names the log category of the navigation controllers: no actions, no route.
    public class NavigationController
    {
    }
}

/// <summary>
/// Contract for popups: each implementer supplies a void ClosePopup method to dismiss itself.
/// </summary>
public interface POPUP
{
    void ClosePopup();	
}

/// <summary>
/// The table buttons an IPointer can stand for; IPointer.OnButtonClick switches on it.
/// </summary>
public enum BUTTON
{
    standButton,
    clearButton,
    hittButton,
    doubleButton,
    splitButton,
    dealButton,
    clearAllButton,
    Insurance_Yes,
    Insurance_YesToAll,
    Insurance_No,
    Insurance_NoToAll,
    EvenMoney_Yes,
    EvenMoney_No,
    InSufficient_Balance,
    InSufficient_BalanceSplit,
    Exit_Yes,
    Exit_No,
    Yes_Hit,
    No_Hit,
    New_Game,
    Rebet_Game,
    Yes_Bet
}

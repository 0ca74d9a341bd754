/// <summary>
/// Asks whether to watch a rewarded ad for the skill ball picked on the main menu.
/// </summary>
public class ConfirmAd2BallView : View<ConfirmAd2BallView> {

	public Ball.BallType ballType;

	public void Yes () {
		CallBackInfo callback = new CallBackInfo ();
		callback.Add (CallBackManager.ADResult.发放奖励.ToString (), () => {
			GameControl.AdBallType = ballType;
			MyCanvas.Main.RemoveCurrentView ();
		});
		callback.Add (CallBackManager.ADResult.没有广告.ToString (), () => {
			TJSDK.ShowMessage ("暂无广告观看，请稍后再试");
		});
		TJAD.IncentAD (callback);
	}

	public void No () {
		MyCanvas.Main.RemoveCurrentView ();
	}
}

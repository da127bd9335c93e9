/*
 * Keeps a tappable decoration's shown state. The first Show call marks it shown and runs the
 * subclass's show. Every later Show call runs the timed-out hide instead. A button press is
 * forwarded to Click.
 */
namespace Com.Game
{
	public abstract class AbstractFunObject : AbstractToucheObject
	{
		#region public fields

		public bool IsShown = false;

		#endregion
	
		#region public methods

		public void Show()
		{
			// IsShown is never cleared in this class, so once the object has been shown, each
			// further Show goes to TimeOutHide.
			if (IsShown)
			{
				TimeOutHide();
			}
			else
			{
				IsShown = true;		
				StartShow();
			}
		}

		public void Hide()
		{
			StartHide();
		}

		public void TimeOutHide()
		{
			StartTimeOutHide();
		}

		#endregion

		#region abstract methods

		protected abstract void StartShow();
		protected abstract void StartHide();
		protected abstract void StartTimeOutHide();

		#endregion

		#region protected methods
	
		protected abstract void Click();

		#endregion

		#region override methods

		protected override void ButtonPressed()
		{
			Click();
		}

		#endregion
	}
}

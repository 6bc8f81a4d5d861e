/*
 * Makes a purchase step wait until a birth year and month are registered. When none is stored, a
 * coroutine validates the year and month held by ShopManager and sends them to the server,
 * retrying on errors. It then shows a confirmation message and hands control to the ReadyItemBuy
 * command. Invalid input only shows an error message. When a birth year and month already exist,
 * the popup is simply closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HomeCommand62 : HomeCommandBase
{
	public override int ID { get { return 61; } }

	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
//■20140120■ここから
		if( AbstractManager<PurchaseConnectionManager>.GetInstance().GetBirthYearMonth() == null )
		{
			// No birth year and month are registered yet, so registration runs in a coroutine that
			// is responsible for calling Finish.
			CoroutineObject.StartCoroutine(RegisterCheckCoroutine(Finish));
		}
		else
		{
			// A birth year and month are already registered, so only the popup closes, and Finish
			// is passed to that close.
			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
		}
//■ここまで

	}

//■20140120■ここから
	private IEnumerator RegisterCheckCoroutine(Handler Finish)
	{
		bool error = true;
		bool loop = false;
		int year = 0;
		int month = 0;

		if( !IsError( out year, out month) )
		{
			DepositSetChargeRatingInfoReceived received = null;
			DepositSetChargeRatingInfoPost post = new DepositSetChargeRatingInfoPost();
			int error_num = -1;

			loop = true;
			post.SetBirthYear(year);
			post.SetBirthMonth(month);

			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			Boolean Close = false;
			// Each pass resets error_num to 0, sends the post and waits. A success callback leaves
			// error_num at 0, which ends the loop.
			while(true)
			{
				error_num = 0;
				loop = true;
			 
				AbstractManager<APIManager>.GetInstance().DepositSetChargeRatingInfo(delegate(DepositSetChargeRatingInfoReceived r)
				{
					received = r;					
					loop = false;
				},
				delegate(int e) 
				{
					error_num = e;
					loop = false; 
				},
				post);

			
				while(loop)
				{
					yield return 0;
				}


			 
				if( error_num != 0 )
				{
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

					ErrorExecute retry = ErrorExecute.None;
					bool e_loop = true;
				
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error_num, delegate(ErrorExecute x)
					{
						retry = x;
						e_loop = false;		
					});
	

					while(e_loop)
					{
						yield return 0;
					}

					// BackToTitle ends the coroutine without calling Finish. Cancel leaves the
					// loop with Close set, so only Finish runs. Any other choice reopens the
					// connecting message and resends the same post.
					if(retry == ErrorExecute.BackToTitle)
					{
						yield break;
					}
					if(retry == ErrorExecute.Cancel)
					{
						Close = true;
						break;
					}
					 
				
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
				else
				{
					break;
				}
				 
			}
			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			
			if( !Close )
			{
				loop = true;
				SystemMessage message = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("birthday_registration",0);
				// After a successful send, waits for the user to press the registration message's
				// button. Its callback closes the window and clears loop.
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize,message.Text,(SimpleWindowManager.ButtonType)message.ButtonType,
				(int result)=>
				{ 					
					loop = false;
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				});
 
				while(loop)
				{
					yield return 0;
				}
				
				// The popup must be fully closed before ReadyItemBuy runs, otherwise the two screens
				// overlap.
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate(){
					loop = false;
				});
				while(loop)
				{
					yield return 0;
				}
				
				// Finish is passed through, so ReadyItemBuy becomes responsible for calling it.
				AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.none,0,(int)HomeFactory.HomeCommandID.ReadyItemBuy,new int[]{0},null,Finish);
			}
			else
			{
				Finish.Invoke();
			}					
		}
		else
		{
			// For invalid input the popup is left open, and Finish runs only after the user
			// dismisses the incorrect-data message.
			loop = true;
			SystemMessage message = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("birthday_incorrect_data",0);
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize,message.Text,(SimpleWindowManager.ButtonType)message.ButtonType,
			(int result)=>
			{ 					
				loop = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			});

			while(loop)
			{
				yield return 0;
			}

			Finish.Invoke();
		}
	}
	
	private Boolean IsError(out int year,out int month)
	{
	  	string year_s = AbstractManager<ShopManager>.GetInstance().BirthYear;
		string month_s = AbstractManager<ShopManager>.GetInstance().BirthMonth;
	
		year = 0;
		month = 0;
		
		//文字列かどうか？
		if( !int.TryParse(year_s,out year) || !int.TryParse(month_s,out month) )
		{
			// A field that is missing or not numeric counts as an error. In that case year or
			// month may hold partial values, but the caller ignores them.
			return true;
		}		
 
		//年月で現在を越えていたらだめ
		DateTime now = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
		// Rejects years before 1900, a year after the server's, a later month in the server's
		// current year, and months outside 1 to 12. For example, with server time in month 5,
		// month 6 of the same year is rejected and month 5 passes.
		if( year < 1900 || now.Year < year ||  (now.Year == year && now.Month < month ) || month <= 0 || 12 < month)
		{
			return true;
		}
		
		return false;
		
	}
//■ここまで
}

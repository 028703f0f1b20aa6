/*
 * Fills a rank-reward popup from RANK_REWARD_INFO rows for rank type 2 or 3, chosen by whether
 * isChipsWin is 0. Chips slots 0 to 2 show single ranks. From slot 3 on, each slot pairs with
 * ChipsDesc[slot-3] for a rank range or the cheer-up label.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class RankingReward : CPopupBase
{
	public SysFontText[] ChipsDesc;
	public tk2dTextMesh[] Chips;
	public SysFontText RankDesc;

	[SerializeField]
	SysFontText[] arrSysfChips;

	public void setView(int isChipsWin)
	{
		for(int i = 0 ; i < arrSysfChips.Length ; i++)
		{
			if(arrSysfChips[i] == null) continue;
			arrSysfChips[i].Text = StringPack.STRING_CHIP;
		}

		int val = 3;
		if(isChipsWin == 0)
		{
			val = 2;
			RankDesc.Text = StringPack.STRING_CHIPSWIN_RANK_DESC;
		}
		else
		{
			RankDesc.Text = StringPack.STRING_BIGWIN_RANK_DESC;
		}

		SqliteCommand qry = AndroidManager.Instance.sqlitemanager.ReadRankReward(/*ranktype val*/val);
		if(qry != null)
		{
			using(SqliteDataReader rdr = qry.ExecuteReader())
			{
				int index = 0;
				int total = 0;

				total = 0;
				while(rdr != null && rdr.Read())
				{

					int from = rdr.GetInt32(2);
					int to = rdr.GetInt32(3);
					long point = rdr.GetInt64(4);
					
					Debug.Log(string.Format("{0} ~ {1} : {2} ,,, {3}", from, to, point, index));
					if(index < 3)
					{
						for(int i = (from-1) ; index < 3 && i <= (to -1) ; i++ , index++)
						{
							Chips[index].text = string.Format("$ {0:#,###0}", point);
						}
						// Trace: rows (1,1,1000), (2,2,500), (3,10,100) put 1000, 500 and 100 in
						// slots 0 to 2; the third row's range runs past rank 3, so it also fills
						// slot 3 with 100 labelled 4~10th.
						if(index == 3 && index < to-1)
						{
							Chips[index].text = string.Format("$ {0:#,###0}", point);
							ChipsDesc[0].Text = string.Format("4~{0}th", to);
							index++;
						}
					}
					else
					{
						Chips[index].gameObject.SetActive(true);
						ChipsDesc[index -3].gameObject.SetActive(true);
						Chips[index].text = string.Format("$ {0:#,###0}", point);
						// A row whose to is not above from, such as 11 to 11, shows the cheer-up
						// text instead of a range.
						if(to <= from){
							ChipsDesc[index- 3].Text = StringPack.STRING_CHEER_UP_GIFT;
						}	
						else
						{
							ChipsDesc[index- 3].Text = string.Format("{0}~{1}th", from, to);
						}
						index++;
					}

					total++;
				}
				// Hides slots beyond the last row read; ChipsDesc is indexed three behind Chips,
				// so it is only touched from slot 3 on.
				for(;index < Chips.Length ; index++)
				{
					Chips[index].gameObject.SetActive(false);
					if(index >= 3)
						ChipsDesc[index-3].gameObject.SetActive(false);
				}
			}
		}
	}

	
}

/*
 * Fills a five-row mini leaderboard for one challenge index with nicknames, records and prize
 * shares read from getChallenges, then shows the panel and fades it in.
 */
using UnityEngine;

public class minileaderboardHandler : MonoBehaviour 
{
	public UILabel score_1;
	public UILabel prize_1;
	public UILabel score_2;
	public UILabel prize_2;
	public UILabel score_3;
	public UILabel prize_3;
	public UILabel score_4;
	public UILabel prize_4;
	public UILabel score_5;
	public UILabel prize_5;
	public getChallenges getChallenges;
	
	/// <summary>
	/// Rows 0 to 4 map to score_1 through score_5, and each row shows rank, nickname and the record
	/// formatted by przecinek.Dodaj.
	/// </summary>
	public virtual void Parsuj(int index)
	{	    score_1.text="1. "+getChallenges.WezNick(index,0)+" - "+przecinek.Dodaj(getChallenges.WezRekord(index,0));
			score_2.text="2. "+getChallenges.WezNick(index,1)+" - "+przecinek.Dodaj(getChallenges.WezRekord(index,1));
			score_3.text="3. "+getChallenges.WezNick(index,2)+" - "+przecinek.Dodaj(getChallenges.WezRekord(index,2));
			score_4.text="4. "+getChallenges.WezNick(index,3)+" - "+przecinek.Dodaj(getChallenges.WezRekord(index,3));
			score_5.text="5. "+getChallenges.WezNick(index,4)+" - "+przecinek.Dodaj(getChallenges.WezRekord(index,4));
			string nagroda = getChallenges.WezNagrode(index);
			Debug.Log(nagroda);
			// The prize pool string is parsed to an int and split 50%, 25%, 15%, 7% and 3%, which
			// sums to 100%. For example, a pool of 1000 gives 500, 250, 150, 70 and 30 credits.
			int pula = UnityScript.Lang.UnityBuiltins.parseInt(nagroda);
			prize_1.text="prize: "+(pula*0.5f)+" credits!";
			prize_2.text="prize: "+(pula*0.25f)+" credits!";
			prize_3.text="prize: "+(pula*0.15f)+" credits!";
			prize_4.text="prize: "+(pula*0.07f)+" credits!";
			prize_5.text="prize: "+(pula*0.03f)+" credits!";
			// The panel is enabled before the tween so that the one-second fade to full alpha is
			// visible.
			this.gameObject.GetComponent<UIPanel>().enabled=true;
			TweenAlpha.Begin(this.gameObject, 1, 1);
	}

}

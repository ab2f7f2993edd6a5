/*
 * Places enemies from a 50 by 50 CSV grid. The constructor reads the file, keeps the prefab list
 * and parses each cell into intSetEnemyInfo; EnemySetExec then spawns one enemy per non-zero cell.
 * A cell value indexes the prefab list, and 0 means no enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPosReder : CsvReader {
   private const float SPECE_1CHAR_X = 1.0f;
   private const float SPECE_1CHAR_Z = 1.0f;
   private const int CHARACTER_SPACE_X = 1;
   private const int CHARACTER_SPACE_Z = 1;
   private const int ENEMY_SET_LENGTH_X = 50;
   private const int ENEMY_SET_LENGTH_Z = 50;
   private const float INIT_POS = 0.5f;

   public List<GameObject> lstEnemys = new List<GameObject>();
   private int[,] intSetEnemyInfo = new int[ENEMY_SET_LENGTH_Z,ENEMY_SET_LENGTH_X];

   public EnemyPosReder(string strCsvMapFile, List<GameObject> insEnemyPrepabs){
      ReadCSV(strCsvMapFile);             //CSV読込みを実行
      lstEnemys = insEnemyPrepabs;
      setIndexData();
   }

   private void setIndexData(){
      for(int i = 0; i < ENEMY_SET_LENGTH_Z ; i++){
         for(int j = 0 ; j< ENEMY_SET_LENGTH_X ; j++){
            // The CSV needs at least 50 rows of 50 integer cells, or the indexing or int.Parse
            // throws.
            intSetEnemyInfo[i,j]=int.Parse(CsvDataProp[i][j]);
         }
      }
   }

   public void EnemySetExec(){
      //敵座標情報をボックスに反映
      Vector3 pos;
      pos = new Vector3 ();
      pos.y = 0.25f;
      for(int i = 0 ; i < ENEMY_SET_LENGTH_Z ; i++){
         // Row i maps to z and column j to x, offset by 0.5 to the cell centre; cell [2,5] holding
         // 3 spawns lstEnemys[3] at x 5.5, z 2.5.
         pos.z = INIT_POS + i;
         for (int j = 0; j < ENEMY_SET_LENGTH_X ; j++){
            pos.x = INIT_POS + j;
            if(intSetEnemyInfo[i,j] != 0){
               GameObject insEnemyPrepab = lstEnemys[intSetEnemyInfo[i,j]];
               GameObject insEnemy = Instantiate(insEnemyPrepab);
               Enemy insEnemyInfo = insEnemy.GetComponent<Enemy>();
               insEnemyInfo.insTarget = GameObject.Find("PlayerChar").gameObject;
               //敵生成時の向きはランダムにゲーム開始時に振る
               insEnemyInfo.InitiraizeMuki = (short)Random.Range(0f,4f);
               // Enemies with isFallEncount keep their prefab's height instead of y 0.25.
               if(insEnemyInfo.isFallEncount){
                  Vector3 fallPos = new Vector3(pos.x,insEnemy.transform.position.y,pos.z);
                  insEnemy.transform.position = fallPos;
               }else{
                  insEnemy.transform.position = pos;
               }
            }
         }
      }
   }
}

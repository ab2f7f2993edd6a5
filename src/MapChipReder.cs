/*
 * Parses a 50 by 50 CSV grid of integers once in the constructor, after ReadCSV. MapChipSetExec
 * then places a copy of a prefab for every non-zero cell, using the cell value as the prefab's
 * index in the list passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapChipReder : CsvReader {
   private const int MAP_SET_LENGTH_X = 50;
   private const int MAP_SET_LENGTH_Z = 50;
   private const float INIT_POS = 0.5f;

   private int[,] intSetMapInfo = new int[MAP_SET_LENGTH_Z,MAP_SET_LENGTH_X];

   public MapChipReder(string strCsvMapFile){
      ReadCSV(strCsvMapFile);             //CSV読込みを実行
      setIndexData();
   }

   /// <summary>
   /// 50行50列の整数マップを取り込む
   /// </summary>
   private void setIndexData(){
      for(int i = 0; i < MAP_SET_LENGTH_Z ; i++){
         for(int j = 0 ; j< MAP_SET_LENGTH_X ; j++){
            intSetMapInfo[i,j]=int.Parse(CsvDataProp[i][j]);
         }
      }
   }

   public void MapChipSetExec(List<GameObject> lstWalls){
      //マップ情報をボックスに反映（高さはプレハブのまま）
      for(int i = 0 ; i < MAP_SET_LENGTH_Z ; i++){
         for (int j = 0; j < MAP_SET_LENGTH_X ; j++){
            // 0は何も置かない
            if(intSetMapInfo[i,j] != 0){
               GameObject insWallPrepab = lstWalls[intSetMapInfo[i,j]];
               GameObject insWall = Instantiate(insWallPrepab);
               // Row i, column j is centred at x = j + 0.5, z = i + 0.5, so cell [2,3] goes to
               // (3.5, y, 2.5), with y kept from the prefab.
               insWall.transform.position = new Vector3(INIT_POS + j, insWallPrepab.transform.position.y, INIT_POS + i);
            }
         }
      }
   }
}

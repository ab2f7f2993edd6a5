/*
 * Holds a creature's name, HP and max HP, both starting at 10; the Hp setter caps values at MHp,
 * so with MHp 10, setting Hp to 15 stores 10.
 */
using UnityEngine;

public class Creture {
   private string strName = "???";
   private int intHp = 10;
   private int intMHp = 10;

   public Creture(){
   }

   public int MHp{
      get{
         return intMHp;
      }
      set{
         intMHp = value;
      }
   }

   public int Hp{
      get{
         return intHp;
      }
      set{
         if(value < intMHp){
            intHp = value;
         }else{
            intHp = intMHp;
         }
      }
   }

   public string CharName{
      get{
         return strName;
      }
      set{
         strName = value;
      }
   }
}

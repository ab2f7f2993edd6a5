// エンジンの代役：値の型（ベクトル、回転、色、矩形、レイ、レイヤー）。
// 本物のエンジンは作り直さない。スクリプトが呼ぶメンバーだけを書いた素朴な代役。
using System;

namespace UnityEngine {

   public struct Vector2 {
      public float x;
      public float y;

      public Vector2(float x, float y){
         this.x = x;
         this.y = y;
      }
   }

   public struct Vector3 {
      public float x;
      public float y;
      public float z;

      public Vector3(float x, float y, float z){
         this.x = x;
         this.y = y;
         this.z = z;
      }

      public Vector3(float x, float y) : this(x, y, 0f){
      }

      public static Vector3 zero{ get{ return new Vector3(0, 0, 0); } }
      public static Vector3 forward{ get{ return new Vector3(0, 0, 1); } }

      public float magnitude{
         get{ return (float)Math.Sqrt(x * x + y * y + z * z); }
      }

      public Vector3 normalized{
         get{ float m = magnitude; return m > 1e-5f ? this / m : zero; }
      }

      public static float Angle(Vector3 from, Vector3 to){
         float d = from.magnitude * to.magnitude;
         if(d < 1e-15f){
            return 0f;
         }
         float cos = (from.x * to.x + from.y * to.y + from.z * to.z) / d;
         return (float)(Math.Acos(Math.Clamp(cos, -1f, 1f)) * 180.0 / Math.PI);
      }

      public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
      public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
      public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
      public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
      public static Vector3 operator *(float d, Vector3 a){ return a * d; }
      public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
      public static bool operator ==(Vector3 a, Vector3 b){ return (a - b).magnitude < 1e-5f; }
      public static bool operator !=(Vector3 a, Vector3 b){ return !(a == b); }
      public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0f); }

      public override bool Equals(object other){ return other is Vector3 && this == (Vector3)other; }
      public override int GetHashCode(){ return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
      public override string ToString(){ return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
   }

   public struct Quaternion {
      public float x;
      public float y;
      public float z;
      public float w;

      public Quaternion(float x, float y, float z, float w){
         this.x = x;
         this.y = y;
         this.z = z;
         this.w = w;
      }

      private static Quaternion Axis(float degree, float ax, float ay, float az){
         double h = degree * Math.PI / 360.0;
         float s = (float)Math.Sin(h);
         return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
      }

      // Z、X、Y の順に回す
      public static Quaternion Euler(float x, float y, float z){
         return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
      }

      public static Quaternion Euler(Vector3 euler){
         return Euler(euler.x, euler.y, euler.z);
      }

      public Vector3 eulerAngles{
         get{
            double ex = Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0));
            double ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
            double ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
            return new Vector3(Degree(ex), Degree(ey), Degree(ez));
         }
      }

      private static float Degree(double rad){
         // Rounds the angle to four decimal places before wrapping it into 0 to 360, which Unity
         // does not do. A turn that should read 90 degrees therefore comes back as exactly 90
         // here, and a negative remainder gets 360 added.
         double d = Math.Round(rad * 180.0 / Math.PI, 4) % 360.0;
         return (float)(d < 0 ? d + 360.0 : d);
      }

      public static Quaternion operator *(Quaternion a, Quaternion b){
         return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
      }

      public static Vector3 operator *(Quaternion q, Vector3 v){
         Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
         return new Vector3(r.x, r.y, r.z);
      }
   }

   public struct Color {
      public float r;
      public float g;
      public float b;
      public float a;

      public Color(float r, float g, float b, float a){
         this.r = r;
         this.g = g;
         this.b = b;
         this.a = a;
      }

      public Color(float r, float g, float b) : this(r, g, b, 1f){
      }

      public static Color white{ get{ return new Color(1, 1, 1, 1); } }
      public static Color red{ get{ return new Color(1, 0, 0, 1); } }
      public static Color clear{ get{ return new Color(0, 0, 0, 0); } }
      public static Color cyan{ get{ return new Color(0, 1, 1, 1); } }
      public static Color magenta{ get{ return new Color(1, 0, 1, 1); } }

      /// <summary>
      /// Counts two colours as equal when every channel is within 0.001. Unity's equality is
      /// tighter: it compares the four channels as one vector against a far smaller tolerance.
      /// </summary>
      public static bool operator ==(Color a, Color b){
         return Math.Abs(a.r - b.r) < 1e-3f && Math.Abs(a.g - b.g) < 1e-3f && Math.Abs(a.b - b.b) < 1e-3f && Math.Abs(a.a - b.a) < 1e-3f;
      }
      public static bool operator !=(Color a, Color b){ return !(a == b); }
      public override bool Equals(object other){ return other is Color && this == (Color)other; }
      public override int GetHashCode(){ return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
      public override string ToString(){ return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")"; }
   }

   public struct Color32 {
      public byte r;
      public byte g;
      public byte b;
      public byte a;

      public Color32(byte r, byte g, byte b, byte a){
         this.r = r;
         this.g = g;
         this.b = b;
         this.a = a;
      }

      public static implicit operator Color(Color32 c){
         return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
      }
   }

   public struct Rect {
      public float x;
      public float y;
      public float width;
      public float height;

      public Rect(float x, float y, float width, float height){
         this.x = x;
         this.y = y;
         this.width = width;
         this.height = height;
      }
   }

   public struct Ray {
      public Vector3 origin;
      public Vector3 direction;

      public Ray(Vector3 origin, Vector3 direction){
         this.origin = origin;
         this.direction = direction.normalized;
      }
   }

   public struct RaycastHit {
      public Collider collider;

      public Transform transform{
         // Always takes the collider's transform. Unity gives the hit rigidbody's transform when
         // there is one and falls back to the collider's only otherwise.
         get{ return collider == null ? null : collider.transform; }
      }
   }

   public struct LayerMask {
      // 組み込みのレイヤーと、このプロジェクトの "Ground"・"Player"
      private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground", "Player" };
      public int value;

      public static int NameToLayer(string layerName){
         return Array.IndexOf(names, layerName);
      }

      public static string LayerToName(int layer){
         return layer >= 0 && layer < names.Length ? names[layer] : "";
      }

      public static implicit operator int(LayerMask mask){ return mask.value; }
      public static implicit operator LayerMask(int value){ LayerMask mask = new LayerMask(); mask.value = value; return mask; }
   }
}

/*
 * Collects fixed web addresses as public constants on a MonoBehaviour with no other members, so
 * callers read them as DefAddr.X without an instance.
 */
using UnityEngine;

public class DefAddr : MonoBehaviour {

   /// <summary>
   /// Each constant from URL_WEB_INFOLIST to URL_WEB_INQUIRY appends its path to TOP, so editing
   /// TOP changes all eight. The four banner addresses below are absolute and do not depend on TOP.
   /// </summary>
   public const string  TOP                      = "http://ar-app.example/";
   public const string  URL_WEB_INFOLIST         = TOP + "/rentetec_ar/notice/c_notice/notice_list";
   public const string  URL_WEB_INFODETAIL       = TOP + "/rentetec_ar/notice/c_notice/notice_detail";
   public const string  URL_WEB_PRESENT          = TOP + "/rentetec_ar/present/c_present/present_list";
   /// <summary>
   /// URL_WEB_AGREEMENT and URL_WEB_POLICY hold the same string but are separate constants, so each
   /// must be edited on its own.
   /// </summary>
   public const string  URL_WEB_AGREEMENT        = TOP + "/rentetec_ar/policy/c_policy/policy";
   public const string  URL_WEB_POLICY           = TOP + "/rentetec_ar/policy/c_policy/policy";
   public const string  URL_WEB_LAW              = TOP + "/rentetec_ar/tokusho/c_tokusho/tokusho";
   public const string  URL_WEB_HELP             = TOP + "/rentetec_ar/help/c_help/help";
   public const string  URL_WEB_INQUIRY          = TOP + "/rentetec_ar/c_inquiry";

   public const string  URL_WEB_BANNER_SKYTOWN   = "http://snow-event.example/skytown/";
   public const string  URL_WEB_BANNER_SNOWMIKU  = "http://snow-event.example/2016/";
   public const string  URL_WEB_BANNER_MIKUCOLLE = "http://publisher.example/mikucolle_app/";
   public const string  URL_WEB_BANNER_BUTSUKARUNNER = "http://publisher.example/rentetec_portal/runner/";

 }

#pragma warning disable 1591

namespace StarTrekGameAndroid {
	
	
	/// <summary>
	///  Fake Resource class to make the build process happy when running the designer
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Attribute {
			
			/// <summary>Attribute resource</summary>
			public const int adSize = 2130771974;
			
			/// <summary>Attribute resource</summary>
			public const int adSizes = 2130771975;
			
			/// <summary>Attribute resource</summary>
			public const int adUnitId = 2130771976;
			
			/// <summary>Attribute resource</summary>
			public const int buttonSize = 2130771971;
			
			/// <summary>Attribute resource</summary>
			public const int circleCrop = 2130771970;
			
			/// <summary>Attribute resource</summary>
			public const int colorScheme = 2130771972;
			
			/// <summary>Attribute resource</summary>
			public const int imageAspectRatio = 2130771969;
			
			/// <summary>Attribute resource</summary>
			public const int imageAspectRatioAdjust = 2130771968;
			
			/// <summary>Attribute resource</summary>
			public const int scopeUris = 2130771973;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			/// <summary>Drawable resource</summary>
			public const int common_full_open_on_phone = 2130837504;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_dark = 2130837505;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_dark_disabled = 2130837506;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_dark_focused = 2130837507;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_dark_normal = 2130837508;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_dark_pressed = 2130837509;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_light = 2130837510;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_light_disabled = 2130837511;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_light_focused = 2130837512;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_light_normal = 2130837513;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_icon_light_pressed = 2130837514;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_dark = 2130837515;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_dark_disabled = 2130837516;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_dark_focused = 2130837517;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_dark_normal = 2130837518;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_dark_pressed = 2130837519;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_light = 2130837520;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_light_disabled = 2130837521;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_light_focused = 2130837522;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_light_normal = 2130837523;
			
			/// <summary>Drawable resource</summary>
			public const int common_google_signin_btn_text_light_pressed = 2130837524;
			
			/// <summary>Drawable resource</summary>
			public const int common_ic_googleplayservices = 2130837525;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_dark = 2130837526;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_dark_disabled = 2130837527;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_dark_focused = 2130837528;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_dark_normal = 2130837529;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_dark_pressed = 2130837530;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_light = 2130837531;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_light_disabled = 2130837532;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_light_focused = 2130837533;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_light_normal = 2130837534;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_icon_light_pressed = 2130837535;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_dark = 2130837536;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_dark_disabled = 2130837537;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_dark_focused = 2130837538;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_dark_normal = 2130837539;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_dark_pressed = 2130837540;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_light = 2130837541;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_light_disabled = 2130837542;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_light_focused = 2130837543;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_light_normal = 2130837544;
			
			/// <summary>Drawable resource</summary>
			public const int common_plus_signin_btn_text_light_pressed = 2130837545;
			
			/// <summary>Drawable resource</summary>
			public const int Icon = 2130837546;
			
			/// <summary>Drawable resource</summary>
			public const int Splash = 2130837547;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			/// <summary>Id resource</summary>
			public const int adjust_height = 2131165184;
			
			/// <summary>Id resource</summary>
			public const int adjust_width = 2131165185;
			
			/// <summary>Id resource</summary>
			public const int auto = 2131165190;
			
			/// <summary>Id resource</summary>
			public const int dark = 2131165191;
			
			/// <summary>Id resource</summary>
			public const int icon_only = 2131165187;
			
			/// <summary>Id resource</summary>
			public const int light = 2131165192;
			
			/// <summary>Id resource</summary>
			public const int none = 2131165186;
			
			/// <summary>Id resource</summary>
			public const int standard = 2131165188;
			
			/// <summary>Id resource</summary>
			public const int wide = 2131165189;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			/// <summary>Integer resource</summary>
			public const int google_play_services_version = 2130968576;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class String {
			
			/// <summary>String resource</summary>
			public const int ApplicationName = 2130903078;
			
			/// <summary>String resource</summary>
			public const int Hello = 2130903077;
			
			/// <summary>String resource</summary>
			public const int accept = 2130903073;
			
			/// <summary>String resource</summary>
			public const int app_id = 2130903079;
			
			/// <summary>String resource</summary>
			public const int auth_google_play_services_client_facebook_display_name = 2130903041;
			
			/// <summary>String resource</summary>
			public const int auth_google_play_services_client_google_display_name = 2130903040;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_api_unavailable_text = 2130903064;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_enable_button = 2130903050;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_enable_text = 2130903049;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_enable_title = 2130903048;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_install_button = 2130903047;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_install_text_phone = 2130903045;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_install_text_tablet = 2130903046;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_install_title = 2130903044;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_invalid_account_text = 2130903059;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_invalid_account_title = 2130903058;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_network_error_text = 2130903057;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_network_error_title = 2130903056;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_notification_ticker = 2130903043;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_restricted_profile_text = 2130903068;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_restricted_profile_title = 2130903067;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_sign_in_failed_text = 2130903066;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_sign_in_failed_title = 2130903065;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_unknown_issue = 2130903042;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_unsupported_text = 2130903061;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_unsupported_title = 2130903060;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_update_button = 2130903062;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_update_text = 2130903052;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_update_title = 2130903051;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_updating_text = 2130903055;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_updating_title = 2130903054;
			
			/// <summary>String resource</summary>
			public const int common_google_play_services_wear_update_text = 2130903053;
			
			/// <summary>String resource</summary>
			public const int common_open_on_phone = 2130903063;
			
			/// <summary>String resource</summary>
			public const int common_signin_button_text = 2130903069;
			
			/// <summary>String resource</summary>
			public const int common_signin_button_text_long = 2130903070;
			
			/// <summary>String resource</summary>
			public const int create_calendar_message = 2130903076;
			
			/// <summary>String resource</summary>
			public const int create_calendar_title = 2130903075;
			
			/// <summary>String resource</summary>
			public const int decline = 2130903074;
			
			/// <summary>String resource</summary>
			public const int package_name = 2130903080;
			
			/// <summary>String resource</summary>
			public const int store_picture_message = 2130903072;
			
			/// <summary>String resource</summary>
			public const int store_picture_title = 2130903071;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			/// <summary>Style resource</summary>
			public const int Theme_IAPTheme = 2131099648;
			
			/// <summary>Style resource</summary>
			public const int Theme_Splash = 2131099649;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Color {
			
			/// <summary>Color resource</summary>
			public const int common_action_bar_splitter = 2131034120;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_dark = 2131034129;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_dark_default = 2131034121;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_dark_disabled = 2131034123;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_dark_focused = 2131034124;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_dark_pressed = 2131034122;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_light = 2131034130;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_light_default = 2131034125;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_light_disabled = 2131034127;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_light_focused = 2131034128;
			
			/// <summary>Color resource</summary>
			public const int common_google_signin_btn_text_light_pressed = 2131034126;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_dark = 2131034131;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_dark_default = 2131034112;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_dark_disabled = 2131034114;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_dark_focused = 2131034115;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_dark_pressed = 2131034113;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_light = 2131034132;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_light_default = 2131034116;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_light_disabled = 2131034118;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_light_focused = 2131034119;
			
			/// <summary>Color resource</summary>
			public const int common_plus_signin_btn_text_light_pressed = 2131034117;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Styleable {
			
			/// <summary>Attributes that can be used with a AdsAttrs.</summary>
			public static int[] AdsAttrs = new int[] {
					2130771974,
					2130771975,
					2130771976};
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.adSize" />
			///  attribute's value can be found in the <see cref="AdsAttrs" /> array.
			///
			/// <p>Must be one or more (separated by '|') of the following constant values.
			/// <table>
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <tr><th>Constant</th><th>Value</th><th>Description</th></tr>
			/// <tr><td><code>invalid</code></td><td>0</td><td></td></tr>
			/// <tr><td><code>banner</code></td><td>1</td><td></td></tr>
			/// <tr><td><code>fullBanner</code></td><td>2</td><td></td></tr>
			/// <tr><td><code>largeBanner</code></td><td>3</td><td></td></tr>
			/// <tr><td><code>leaderboard</code></td><td>4</td><td></td></tr>
			/// <tr><td><code>mediumRectangle</code></td><td>5</td><td></td></tr>
			/// <tr><td><code>smartBanner</code></td><td>6</td><td></td></tr>
			/// <tr><td><code>wide_skyscraper</code></td><td>7</td><td></td></tr>
			/// </table>
			/// </summary>
			public const int AdsAttrs_adSize = 0;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.adSizes" />
			///  attribute's value can be found in the <see cref="AdsAttrs" /> array.
			///
			/// <p>Must be a string value, using '\\' to escape special characters such as '\n' and '\t'.
			/// </summary>
			public const int AdsAttrs_adSizes = 1;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.adUnitId" />
			///  attribute's value can be found in the <see cref="AdsAttrs" /> array.
			///
			/// <p>Must be a string value, using '\\' to escape special characters such as '\n' and '\t'.
			/// </summary>
			public const int AdsAttrs_adUnitId = 2;
			
			/// <summary>Attributes that can be used with a LoadingImageView.</summary>
			public static int[] LoadingImageView = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.circleCrop" />
			///  attribute's value can be found in the <see cref="LoadingImageView" /> array.
			///
			/// <p>Must be a boolean value, either "true" or "false".
			/// </summary>
			public const int LoadingImageView_circleCrop = 2;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.imageAspectRatio" />
			///  attribute's value can be found in the <see cref="LoadingImageView" /> array.
			///
			/// <p>Must be a floating point value, such as "<code>1.2</code>".
			/// </summary>
			public const int LoadingImageView_imageAspectRatio = 1;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.imageAspectRatioAdjust" />
			///  attribute's value can be found in the <see cref="LoadingImageView" /> array.
			///
			/// <p>Must be one or more (separated by '|') of the following constant values.
			/// <table>
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <tr><th>Constant</th><th>Value</th><th>Description</th></tr>
			/// <tr><td><code>adjust_width</code></td><td>0</td><td></td></tr>
			/// <tr><td><code>adjust_height</code></td><td>1</td><td></td></tr>
			/// </table>
			/// </summary>
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			/// <summary>Attributes that can be used with a SignInButton.</summary>
			public static int[] SignInButton = new int[] {
					2130771971,
					2130771972,
					2130771973};
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.buttonSize" />
			///  attribute's value can be found in the <see cref="SignInButton" /> array.
			///
			/// <p>Must be one or more (separated by '|') of the following constant values.
			/// <table>
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <tr><th>Constant</th><th>Value</th><th>Description</th></tr>
			/// <tr><td><code>standard</code></td><td>0</td><td></td></tr>
			/// <tr><td><code>wide</code></td><td>1</td><td></td></tr>
			/// <tr><td><code>icon_only</code></td><td>2</td><td></td></tr>
			/// </table>
			/// </summary>
			public const int SignInButton_buttonSize = 0;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.colorScheme" />
			///  attribute's value can be found in the <see cref="SignInButton" /> array.
			///
			/// <p>Must be one or more (separated by '|') of the following constant values.
			/// <table>
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <colgroup align="left" />
			/// <tr><th>Constant</th><th>Value</th><th>Description</th></tr>
			/// <tr><td><code>auto</code></td><td>1</td><td></td></tr>
			/// <tr><td><code>dark</code></td><td>2</td><td></td></tr>
			/// <tr><td><code>light</code></td><td>3</td><td></td></tr>
			/// </table>
			/// </summary>
			public const int SignInButton_colorScheme = 1;
			
			/// <summary>
			/// <p>This symbol is the offset where the <see cref="StarTrekGameAndroid.Resource.Attribute.scopeUris" />
			///  attribute's value can be found in the <see cref="SignInButton" /> array.
			///
			/// <p>Must be a string value, using '\\' to escape special characters such as '\n' and '\t'.
			/// </summary>
			public const int SignInButton_scopeUris = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591

/*
 * Normalises a piece of text by running it through a fixed, ordered chain of more than five
 * hundred literal substitutions and then three case-insensitive regular-expression rewrites. Every
 * search string, replacement and pattern is fetched from StringTable by integer id rather than
 * written inline. Lookup is the only path to that table, and CleanText calls it for both sides of
 * every substitution, so the output depends entirely on the table contents and on the order of the
 * steps. The literal stage is laid out as repeated runs in which different groups of search keys
 * are mapped onto a shared set of replacement strings, so several distinct inputs converge on the
 * same output before the regex stage sees them.
 */
using System.Text.RegularExpressions;

namespace DxlMailExtraction
{
 internal partial class DxlBodyExtractor
 {
  /// <summary>
  /// Resolves an id to its string by calling StringTable.StringTable.Get and returning the result
  /// as is. It holds no cache or state of its own, so every call in CleanText is a fresh lookup,
  /// more than a thousand per CleanText call. Whatever Get returns goes straight into the framework
  /// calls. A null or empty string returned for a search key makes string.Replace throw
  /// ArgumentNullException or ArgumentException. A null pattern or replacement makes Regex.Replace
  /// throw ArgumentNullException.
  /// </summary>
  private static string Lookup(int id)
  {
   // No trimming, defaulting or null substitution happens here, so CleanText works with exactly
   // what the table holds for each id.
   return StringTable.StringTable.Get(id);
  }

  /// <summary>
  /// Builds its result by reassigning text after every step, so each step works on the output of
  /// all earlier ones rather than on the original input. A null text fails on the first Replace
  /// with NullReferenceException. An empty text passes through every literal step unchanged. It
  /// comes back empty unless one of the regex patterns can match the empty string and has a
  /// non-empty replacement. The method reads and writes no instance fields, so calling it changes
  /// nothing on this DxlBodyExtractor.
  /// </summary>
  public string CleanText(string text)
  {
   // string.Replace here is ordinal and case-sensitive and replaces every non-overlapping
   // occurrence in one left-to-right scan. It does not rescan its own output, so if a replacement
   // happens to form a new copy of the same key, only a later step looking for that key will catch
   // it. This opening group of seven steps produces the targets with ids 2566, 2588, 2610, 2630,
   // 2648 and 2666, which later runs reuse. The seventh step deletes its key.
   text = text.Replace(Lookup( 2556 ), Lookup( 2566 ));
   // Each call scans the whole current text even when nothing matches, so the literal stage costs
   // roughly the number of steps times the text length. A long body goes through all of them
   // regardless of content.
   text = text.Replace(Lookup( 2572 ), Lookup( 2588 ));
   text = text.Replace(Lookup( 2594 ), Lookup( 2610 ));
   text = text.Replace(Lookup( 2616 ), Lookup( 2630 ));
   text = text.Replace(Lookup( 2636 ), Lookup( 2648 ));
   text = text.Replace(Lookup( 2654 ), Lookup( 2666 ));
   // Replacing with the empty string removes every occurrence outright. Removing it can join the
   // characters on either side, and that joined text is what every later step matches against.
   text = text.Replace(Lookup( 2672 ), "");
   // First long run of 95 steps, keys 2688 through 4954, each mapping a distinct key to its own
   // target. The same set of targets is reused by two later runs, one starting at key 6974 and one
   // at key 9204. Changing a target id here without changing its counterparts there would make
   // inputs that now converge on one string end up as different strings.
   text = text.Replace(Lookup( 2688 ), Lookup( 2706 ));
   text = text.Replace(Lookup( 2712 ), Lookup( 2728 ));
   text = text.Replace(Lookup( 2734 ), Lookup( 2752 ));
   text = text.Replace(Lookup( 2758 ), Lookup( 2778 ));
   text = text.Replace(Lookup( 2784 ), Lookup( 2798 ));
   text = text.Replace(Lookup( 2804 ), Lookup( 2824 ));
   text = text.Replace(Lookup( 2830 ), Lookup( 2846 ));
   text = text.Replace(Lookup( 2852 ), Lookup( 2866 ));
   text = text.Replace(Lookup( 2872 ), Lookup( 2888 ));
   text = text.Replace(Lookup( 2894 ), Lookup( 2910 ));
   text = text.Replace(Lookup( 2916 ), Lookup( 2934 ));
   text = text.Replace(Lookup( 2940 ), Lookup( 2954 ));
   text = text.Replace(Lookup( 2960 ), Lookup( 2974 ));
   text = text.Replace(Lookup( 2980 ), Lookup( 2994 ));
   text = text.Replace(Lookup( 3000 ), Lookup( 3016 ));
   text = text.Replace(Lookup( 3022 ), Lookup( 3036 ));
   text = text.Replace(Lookup( 3042 ), Lookup( 3062 ));
   text = text.Replace(Lookup( 3068 ), Lookup( 3084 ));
   text = text.Replace(Lookup( 3090 ), Lookup( 3106 ));
   text = text.Replace(Lookup( 3112 ), Lookup( 3130 ));
   text = text.Replace(Lookup( 3136 ), Lookup( 3154 ));
   text = text.Replace(Lookup( 3160 ), Lookup( 3176 ));
   text = text.Replace(Lookup( 3182 ), Lookup( 3202 ));
   text = text.Replace(Lookup( 3208 ), Lookup( 3226 ));
   text = text.Replace(Lookup( 3232 ), Lookup( 3248 ));
   text = text.Replace(Lookup( 3254 ), Lookup( 3270 ));
   text = text.Replace(Lookup( 3276 ), Lookup( 3294 ));
   text = text.Replace(Lookup( 3300 ), Lookup( 3320 ));
   text = text.Replace(Lookup( 3326 ), Lookup( 3346 ));
   text = text.Replace(Lookup( 3352 ), Lookup( 3372 ));
   text = text.Replace(Lookup( 3378 ), Lookup( 3398 ));
   // The targets at ids 3422 and 3448, produced here and in the next step, are reached at a
   // different position in both later runs, by keys 7514 and 7834 and by keys 9744 and 10064. The
   // set of targets is the same; only the position differs.
   text = text.Replace(Lookup( 3404 ), Lookup( 3422 ));
   text = text.Replace(Lookup( 3428 ), Lookup( 3448 ));
   text = text.Replace(Lookup( 3454 ), Lookup( 3474 ));
   text = text.Replace(Lookup( 3480 ), Lookup( 3500 ));
   // The id-3524 string produced here does not survive to the output as is. The step with key 3524
   // near the end deletes every copy still present, so for this key the net effect is removal,
   // unless some step in between matches and changes that copy first.
   text = text.Replace(Lookup( 3506 ), Lookup( 3524 ));
   text = text.Replace(Lookup( 3530 ), Lookup( 3550 ));
   text = text.Replace(Lookup( 3556 ), Lookup( 3572 ));
   text = text.Replace(Lookup( 3578 ), Lookup( 3596 ));
   text = text.Replace(Lookup( 3602 ), Lookup( 3620 ));
   text = text.Replace(Lookup( 3626 ), Lookup( 3646 ));
   text = text.Replace(Lookup( 3652 ), Lookup( 3672 ));
   text = text.Replace(Lookup( 3678 ), Lookup( 3698 ));
   text = text.Replace(Lookup( 3704 ), Lookup( 3722 ));
   text = text.Replace(Lookup( 3728 ), Lookup( 3744 ));
   text = text.Replace(Lookup( 3750 ), Lookup( 3770 ));
   text = text.Replace(Lookup( 3776 ), Lookup( 3796 ));
   text = text.Replace(Lookup( 3802 ), Lookup( 3820 ));
   text = text.Replace(Lookup( 3826 ), Lookup( 3842 ));
   text = text.Replace(Lookup( 3848 ), Lookup( 3862 ));
   text = text.Replace(Lookup( 3868 ), Lookup( 3888 ));
   text = text.Replace(Lookup( 3894 ), Lookup( 3914 ));
   text = text.Replace(Lookup( 3920 ), Lookup( 3940 ));
   text = text.Replace(Lookup( 3946 ), Lookup( 3964 ));
   text = text.Replace(Lookup( 3970 ), Lookup( 3990 ));
   text = text.Replace(Lookup( 3996 ), Lookup( 4012 ));
   text = text.Replace(Lookup( 4018 ), Lookup( 4038 ));
   text = text.Replace(Lookup( 4044 ), Lookup( 4064 ));
   text = text.Replace(Lookup( 4070 ), Lookup( 4090 ));
   text = text.Replace(Lookup( 4096 ), Lookup( 4114 ));
   text = text.Replace(Lookup( 4120 ), Lookup( 4136 ));
   text = text.Replace(Lookup( 4142 ), Lookup( 4162 ));
   text = text.Replace(Lookup( 4168 ), Lookup( 4186 ));
   text = text.Replace(Lookup( 4192 ), Lookup( 4210 ));
   text = text.Replace(Lookup( 4216 ), Lookup( 4236 ));
   text = text.Replace(Lookup( 4242 ), Lookup( 4262 ));
   text = text.Replace(Lookup( 4268 ), Lookup( 4286 ));
   text = text.Replace(Lookup( 4292 ), Lookup( 4312 ));
   text = text.Replace(Lookup( 4318 ), Lookup( 4334 ));
   text = text.Replace(Lookup( 4340 ), Lookup( 4358 ));
   text = text.Replace(Lookup( 4364 ), Lookup( 4382 ));
   text = text.Replace(Lookup( 4388 ), Lookup( 4408 ));
   text = text.Replace(Lookup( 4414 ), Lookup( 4434 ));
   text = text.Replace(Lookup( 4440 ), Lookup( 4460 ));
   text = text.Replace(Lookup( 4466 ), Lookup( 4484 ));
   text = text.Replace(Lookup( 4490 ), Lookup( 4506 ));
   text = text.Replace(Lookup( 4512 ), Lookup( 4532 ));
   text = text.Replace(Lookup( 4538 ), Lookup( 4558 ));
   text = text.Replace(Lookup( 4564 ), Lookup( 4582 ));
   text = text.Replace(Lookup( 4588 ), Lookup( 4604 ));
   text = text.Replace(Lookup( 4610 ), Lookup( 4624 ));
   text = text.Replace(Lookup( 4630 ), Lookup( 4650 ));
   text = text.Replace(Lookup( 4656 ), Lookup( 4676 ));
   text = text.Replace(Lookup( 4682 ), Lookup( 4702 ));
   text = text.Replace(Lookup( 4708 ), Lookup( 4726 ));
   text = text.Replace(Lookup( 4732 ), Lookup( 4752 ));
   text = text.Replace(Lookup( 4758 ), Lookup( 4774 ));
   text = text.Replace(Lookup( 4780 ), Lookup( 4800 ));
   text = text.Replace(Lookup( 4806 ), Lookup( 4826 ));
   text = text.Replace(Lookup( 4832 ), Lookup( 4852 ));
   text = text.Replace(Lookup( 4858 ), Lookup( 4876 ));
   text = text.Replace(Lookup( 4882 ), Lookup( 4898 ));
   text = text.Replace(Lookup( 4904 ), Lookup( 4924 ));
   text = text.Replace(Lookup( 4930 ), Lookup( 4948 ));
   text = text.Replace(Lookup( 4954 ), Lookup( 4970 ));
   // Second phase, keys 4976 through 6964, 129 steps in all. Most keys get their own new target,
   // some map back onto the opening group's targets, and three delete their key. The run from key
   // 7924 to key 9194 repeats this phase almost pair for pair with different keys and the same
   // targets.
   text = text.Replace(Lookup( 4976 ), Lookup( 4986 ));
   text = text.Replace(Lookup( 4992 ), Lookup( 5002 ));
   // Several keys share one target. Text holding both the id-2572 string and the id-5008 string
   // ends this point with two copies of the id-2588 string in their places. Key 7944 later adds a
   // third source for the same output.
   text = text.Replace(Lookup( 5008 ), Lookup( 2588 ));
   text = text.Replace(Lookup( 5018 ), Lookup( 5028 ));
   text = text.Replace(Lookup( 5034 ), Lookup( 5044 ));
   // The target at id 5060 is used only by this step. Its counterpart in the repeated phase, key
   // 7974, maps to id 2566 instead.
   text = text.Replace(Lookup( 5050 ), Lookup( 5060 ));
   text = text.Replace(Lookup( 5066 ), Lookup( 2630 ));
   text = text.Replace(Lookup( 5076 ), Lookup( 2610 ));
   text = text.Replace(Lookup( 5086 ), Lookup( 5096 ));
   text = text.Replace(Lookup( 5102 ), Lookup( 5112 ));
   text = text.Replace(Lookup( 5118 ), Lookup( 5128 ));
   text = text.Replace(Lookup( 5134 ), Lookup( 5144 ));
   text = text.Replace(Lookup( 5150 ), Lookup( 5160 ));
   // Key 5166 and, later, key 8054 are the only two sources of the id-2472 string.
   text = text.Replace(Lookup( 5166 ), Lookup( 2472 ));
   text = text.Replace(Lookup( 5176 ), Lookup( 5186 ));
   text = text.Replace(Lookup( 5192 ), Lookup( 5202 ));
   text = text.Replace(Lookup( 5208 ), Lookup( 5218 ));
   text = text.Replace(Lookup( 5224 ), Lookup( 5234 ));
   text = text.Replace(Lookup( 5240 ), Lookup( 5250 ));
   text = text.Replace(Lookup( 5256 ), Lookup( 5266 ));
   text = text.Replace(Lookup( 5272 ), Lookup( 5282 ));
   text = text.Replace(Lookup( 5288 ), Lookup( 5298 ));
   text = text.Replace(Lookup( 5304 ), Lookup( 5314 ));
   text = text.Replace(Lookup( 5320 ), Lookup( 5330 ));
   text = text.Replace(Lookup( 5336 ), Lookup( 5346 ));
   text = text.Replace(Lookup( 5352 ), Lookup( 5362 ));
   text = text.Replace(Lookup( 5368 ), Lookup( 5378 ));
   text = text.Replace(Lookup( 5384 ), Lookup( 5394 ));
   text = text.Replace(Lookup( 5400 ), Lookup( 2648 ));
   // Key 5410 joins key 2556 in producing the id-2566 string. Keys 7974 and a second use of key
   // 2556 add to it further down.
   text = text.Replace(Lookup( 5410 ), Lookup( 2566 ));
   text = text.Replace(Lookup( 5420 ), Lookup( 2666 ));
   text = text.Replace(Lookup( 5430 ), Lookup( 5440 ));
   text = text.Replace(Lookup( 5446 ), Lookup( 5456 ));
   text = text.Replace(Lookup( 5462 ), Lookup( 5472 ));
   text = text.Replace(Lookup( 5478 ), Lookup( 5488 ));
   text = text.Replace(Lookup( 5494 ), Lookup( 5504 ));
   text = text.Replace(Lookup( 5510 ), Lookup( 5520 ));
   text = text.Replace(Lookup( 5526 ), Lookup( 5536 ));
   text = text.Replace(Lookup( 5542 ), Lookup( 5552 ));
   text = text.Replace(Lookup( 5558 ), Lookup( 5568 ));
   text = text.Replace(Lookup( 5574 ), Lookup( 5584 ));
   text = text.Replace(Lookup( 5590 ), Lookup( 5600 ));
   text = text.Replace(Lookup( 5606 ), Lookup( 5616 ));
   text = text.Replace(Lookup( 5622 ), Lookup( 5632 ));
   text = text.Replace(Lookup( 5638 ), Lookup( 5648 ));
   text = text.Replace(Lookup( 5654 ), Lookup( 5664 ));
   text = text.Replace(Lookup( 5670 ), Lookup( 5680 ));
   text = text.Replace(Lookup( 5686 ), Lookup( 5696 ));
   text = text.Replace(Lookup( 5702 ), Lookup( 5712 ));
   text = text.Replace(Lookup( 5718 ), Lookup( 5728 ));
   text = text.Replace(Lookup( 5734 ), Lookup( 5744 ));
   text = text.Replace(Lookup( 5750 ), Lookup( 5760 ));
   text = text.Replace(Lookup( 5766 ), Lookup( 5776 ));
   text = text.Replace(Lookup( 5782 ), Lookup( 5792 ));
   text = text.Replace(Lookup( 5798 ), Lookup( 5808 ));
   text = text.Replace(Lookup( 5814 ), Lookup( 5824 ));
   text = text.Replace(Lookup( 5830 ), Lookup( 5840 ));
   text = text.Replace(Lookup( 5846 ), Lookup( 5856 ));
   text = text.Replace(Lookup( 5862 ), Lookup( 5872 ));
   text = text.Replace(Lookup( 5878 ), Lookup( 5888 ));
   // The id-4986 string is a target more than once. Keys 4976, 5894, 7924 and 8514 all converge on
   // it.
   text = text.Replace(Lookup( 5894 ), Lookup( 4986 ));
   text = text.Replace(Lookup( 5904 ), Lookup( 5914 ));
   text = text.Replace(Lookup( 5920 ), Lookup( 5930 ));
   text = text.Replace(Lookup( 5936 ), Lookup( 5946 ));
   text = text.Replace(Lookup( 5952 ), Lookup( 5962 ));
   text = text.Replace(Lookup( 5968 ), Lookup( 5978 ));
   text = text.Replace(Lookup( 5984 ), Lookup( 5994 ));
   text = text.Replace(Lookup( 6000 ), Lookup( 6010 ));
   text = text.Replace(Lookup( 6016 ), Lookup( 6026 ));
   text = text.Replace(Lookup( 6032 ), Lookup( 6042 ));
   text = text.Replace(Lookup( 6048 ), Lookup( 6058 ));
   text = text.Replace(Lookup( 6064 ), Lookup( 6074 ));
   text = text.Replace(Lookup( 6080 ), Lookup( 6090 ));
   text = text.Replace(Lookup( 6096 ), Lookup( 6106 ));
   text = text.Replace(Lookup( 6112 ), Lookup( 6122 ));
   text = text.Replace(Lookup( 6128 ), Lookup( 6138 ));
   text = text.Replace(Lookup( 6144 ), Lookup( 6154 ));
   text = text.Replace(Lookup( 6160 ), Lookup( 6170 ));
   text = text.Replace(Lookup( 6176 ), Lookup( 6186 ));
   text = text.Replace(Lookup( 6192 ), Lookup( 6202 ));
   text = text.Replace(Lookup( 6208 ), Lookup( 6218 ));
   text = text.Replace(Lookup( 6224 ), Lookup( 6234 ));
   text = text.Replace(Lookup( 6240 ), Lookup( 6250 ));
   text = text.Replace(Lookup( 6256 ), Lookup( 6266 ));
   text = text.Replace(Lookup( 6272 ), Lookup( 6282 ));
   text = text.Replace(Lookup( 6288 ), Lookup( 6298 ));
   text = text.Replace(Lookup( 6304 ), Lookup( 6314 ));
   text = text.Replace(Lookup( 6320 ), Lookup( 6330 ));
   text = text.Replace(Lookup( 6336 ), Lookup( 6346 ));
   text = text.Replace(Lookup( 6352 ), Lookup( 6362 ));
   text = text.Replace(Lookup( 6368 ), Lookup( 6378 ));
   text = text.Replace(Lookup( 6384 ), Lookup( 6394 ));
   text = text.Replace(Lookup( 6400 ), Lookup( 6410 ));
   text = text.Replace(Lookup( 6416 ), Lookup( 6426 ));
   text = text.Replace(Lookup( 6432 ), Lookup( 6442 ));
   // Deletes every occurrence of the id-6448 string. Its counterpart in the repeated phase is key
   // 8864. The steps after it therefore see the surrounding text joined together where this string
   // used to be.
   text = text.Replace(Lookup( 6448 ), "");
   // Second source of the id-5962 string in this phase, after key 5952. The repeated phase has the
   // same arrangement with keys 8554 and 8874.
   text = text.Replace(Lookup( 6458 ), Lookup( 5962 ));
   text = text.Replace(Lookup( 6468 ), Lookup( 6478 ));
   text = text.Replace(Lookup( 6484 ), Lookup( 6494 ));
   text = text.Replace(Lookup( 6500 ), Lookup( 6510 ));
   text = text.Replace(Lookup( 6516 ), Lookup( 6526 ));
   text = text.Replace(Lookup( 6532 ), Lookup( 6542 ));
   text = text.Replace(Lookup( 6548 ), Lookup( 6558 ));
   text = text.Replace(Lookup( 6564 ), Lookup( 6574 ));
   text = text.Replace(Lookup( 6580 ), Lookup( 6590 ));
   text = text.Replace(Lookup( 6596 ), Lookup( 6606 ));
   text = text.Replace(Lookup( 6612 ), Lookup( 6622 ));
   text = text.Replace(Lookup( 6628 ), Lookup( 6638 ));
   text = text.Replace(Lookup( 6644 ), Lookup( 6654 ));
   text = text.Replace(Lookup( 6660 ), Lookup( 6670 ));
   text = text.Replace(Lookup( 6676 ), Lookup( 6686 ));
   text = text.Replace(Lookup( 6692 ), Lookup( 6702 ));
   text = text.Replace(Lookup( 6708 ), Lookup( 6718 ));
   text = text.Replace(Lookup( 6724 ), Lookup( 6734 ));
   text = text.Replace(Lookup( 6740 ), Lookup( 6750 ));
   text = text.Replace(Lookup( 6756 ), Lookup( 6766 ));
   text = text.Replace(Lookup( 6772 ), Lookup( 6782 ));
   text = text.Replace(Lookup( 6788 ), Lookup( 6798 ));
   text = text.Replace(Lookup( 6804 ), Lookup( 6814 ));
   text = text.Replace(Lookup( 6820 ), Lookup( 6830 ));
   text = text.Replace(Lookup( 6836 ), Lookup( 6846 ));
   text = text.Replace(Lookup( 6852 ), Lookup( 6862 ));
   text = text.Replace(Lookup( 6868 ), Lookup( 6878 ));
   text = text.Replace(Lookup( 6884 ), Lookup( 6894 ));
   text = text.Replace(Lookup( 6900 ), Lookup( 6910 ));
   text = text.Replace(Lookup( 6916 ), Lookup( 6926 ));
   text = text.Replace(Lookup( 6932 ), Lookup( 6942 ));
   text = text.Replace(Lookup( 6948 ), Lookup( 6958 ));
   // Closes the second phase with another deletion. Its counterpart at the end of the repeated
   // phase is key 9194.
   text = text.Replace(Lookup( 6964 ), "");
   // Second run over the first run's targets, keys 6974 through 7914. Every replacement value from
   // here to key 7914 also appears in the run starting at key 2688. These keys are only looked for
   // after the earlier runs have rewritten the text. So a key here that occurs inside an earlier
   // step's replacement value would match in that produced text as well as in the original input.
   text = text.Replace(Lookup( 6974 ), Lookup( 2706 ));
   text = text.Replace(Lookup( 6984 ), Lookup( 2728 ));
   text = text.Replace(Lookup( 6994 ), Lookup( 2752 ));
   text = text.Replace(Lookup( 7004 ), Lookup( 2778 ));
   text = text.Replace(Lookup( 7014 ), Lookup( 2798 ));
   text = text.Replace(Lookup( 7024 ), Lookup( 2824 ));
   text = text.Replace(Lookup( 7034 ), Lookup( 2846 ));
   text = text.Replace(Lookup( 7044 ), Lookup( 2866 ));
   text = text.Replace(Lookup( 7054 ), Lookup( 2888 ));
   text = text.Replace(Lookup( 7064 ), Lookup( 2910 ));
   text = text.Replace(Lookup( 7074 ), Lookup( 2934 ));
   text = text.Replace(Lookup( 7084 ), Lookup( 2954 ));
   text = text.Replace(Lookup( 7094 ), Lookup( 2974 ));
   text = text.Replace(Lookup( 7104 ), Lookup( 2994 ));
   text = text.Replace(Lookup( 7114 ), Lookup( 3016 ));
   text = text.Replace(Lookup( 7124 ), Lookup( 3036 ));
   text = text.Replace(Lookup( 7134 ), Lookup( 3062 ));
   text = text.Replace(Lookup( 7144 ), Lookup( 3084 ));
   text = text.Replace(Lookup( 7154 ), Lookup( 3106 ));
   text = text.Replace(Lookup( 7164 ), Lookup( 3130 ));
   text = text.Replace(Lookup( 7174 ), Lookup( 3154 ));
   text = text.Replace(Lookup( 7184 ), Lookup( 3176 ));
   text = text.Replace(Lookup( 7194 ), Lookup( 3202 ));
   text = text.Replace(Lookup( 7204 ), Lookup( 3226 ));
   text = text.Replace(Lookup( 7214 ), Lookup( 3248 ));
   text = text.Replace(Lookup( 7224 ), Lookup( 3270 ));
   text = text.Replace(Lookup( 7234 ), Lookup( 3294 ));
   text = text.Replace(Lookup( 7244 ), Lookup( 3320 ));
   text = text.Replace(Lookup( 7254 ), Lookup( 3346 ));
   text = text.Replace(Lookup( 7264 ), Lookup( 3372 ));
   text = text.Replace(Lookup( 7274 ), Lookup( 3398 ));
   text = text.Replace(Lookup( 7284 ), Lookup( 3474 ));
   text = text.Replace(Lookup( 7294 ), Lookup( 3500 ));
   // Second key mapping to id 3524. As with key 3506, the deletion of id 3524 near the end removes
   // whatever copy of that string is still present then.
   text = text.Replace(Lookup( 7304 ), Lookup( 3524 ));
   text = text.Replace(Lookup( 7314 ), Lookup( 3550 ));
   text = text.Replace(Lookup( 7324 ), Lookup( 3572 ));
   text = text.Replace(Lookup( 7334 ), Lookup( 3596 ));
   text = text.Replace(Lookup( 7344 ), Lookup( 3620 ));
   text = text.Replace(Lookup( 7354 ), Lookup( 3646 ));
   text = text.Replace(Lookup( 7364 ), Lookup( 3672 ));
   text = text.Replace(Lookup( 7374 ), Lookup( 3698 ));
   text = text.Replace(Lookup( 7384 ), Lookup( 3722 ));
   text = text.Replace(Lookup( 7394 ), Lookup( 3744 ));
   text = text.Replace(Lookup( 7404 ), Lookup( 3770 ));
   text = text.Replace(Lookup( 7414 ), Lookup( 3796 ));
   text = text.Replace(Lookup( 7424 ), Lookup( 3820 ));
   text = text.Replace(Lookup( 7434 ), Lookup( 3842 ));
   text = text.Replace(Lookup( 7444 ), Lookup( 3862 ));
   text = text.Replace(Lookup( 7454 ), Lookup( 3888 ));
   text = text.Replace(Lookup( 7464 ), Lookup( 3914 ));
   text = text.Replace(Lookup( 7474 ), Lookup( 3940 ));
   text = text.Replace(Lookup( 7484 ), Lookup( 3964 ));
   text = text.Replace(Lookup( 7494 ), Lookup( 3990 ));
   text = text.Replace(Lookup( 7504 ), Lookup( 4012 ));
   // The id-3422 string is reached here rather than between ids 3398 and 3474 as in the first run.
   // The set of targets is unchanged, but reordering these steps could matter if one key occurs
   // inside another's value.
   text = text.Replace(Lookup( 7514 ), Lookup( 3422 ));
   text = text.Replace(Lookup( 7524 ), Lookup( 4038 ));
   text = text.Replace(Lookup( 7534 ), Lookup( 4064 ));
   text = text.Replace(Lookup( 7544 ), Lookup( 4090 ));
   text = text.Replace(Lookup( 7554 ), Lookup( 4114 ));
   text = text.Replace(Lookup( 7564 ), Lookup( 4136 ));
   text = text.Replace(Lookup( 7574 ), Lookup( 4162 ));
   text = text.Replace(Lookup( 7584 ), Lookup( 4186 ));
   text = text.Replace(Lookup( 7594 ), Lookup( 4210 ));
   text = text.Replace(Lookup( 7604 ), Lookup( 4236 ));
   text = text.Replace(Lookup( 7614 ), Lookup( 4262 ));
   text = text.Replace(Lookup( 7624 ), Lookup( 4286 ));
   text = text.Replace(Lookup( 7634 ), Lookup( 4312 ));
   text = text.Replace(Lookup( 7644 ), Lookup( 4334 ));
   text = text.Replace(Lookup( 7654 ), Lookup( 4358 ));
   text = text.Replace(Lookup( 7664 ), Lookup( 4382 ));
   text = text.Replace(Lookup( 7674 ), Lookup( 4408 ));
   text = text.Replace(Lookup( 7684 ), Lookup( 4434 ));
   text = text.Replace(Lookup( 7694 ), Lookup( 4460 ));
   text = text.Replace(Lookup( 7704 ), Lookup( 4484 ));
   text = text.Replace(Lookup( 7714 ), Lookup( 4506 ));
   text = text.Replace(Lookup( 7724 ), Lookup( 4532 ));
   text = text.Replace(Lookup( 7734 ), Lookup( 4558 ));
   text = text.Replace(Lookup( 7744 ), Lookup( 4582 ));
   text = text.Replace(Lookup( 7754 ), Lookup( 4604 ));
   text = text.Replace(Lookup( 7764 ), Lookup( 4624 ));
   text = text.Replace(Lookup( 7774 ), Lookup( 4650 ));
   text = text.Replace(Lookup( 7784 ), Lookup( 4676 ));
   text = text.Replace(Lookup( 7794 ), Lookup( 4702 ));
   text = text.Replace(Lookup( 7804 ), Lookup( 4726 ));
   text = text.Replace(Lookup( 7814 ), Lookup( 4752 ));
   text = text.Replace(Lookup( 7824 ), Lookup( 4774 ));
   text = text.Replace(Lookup( 7834 ), Lookup( 3448 ));
   text = text.Replace(Lookup( 7844 ), Lookup( 4800 ));
   text = text.Replace(Lookup( 7854 ), Lookup( 4826 ));
   text = text.Replace(Lookup( 7864 ), Lookup( 4852 ));
   text = text.Replace(Lookup( 7874 ), Lookup( 4876 ));
   text = text.Replace(Lookup( 7884 ), Lookup( 4898 ));
   text = text.Replace(Lookup( 7894 ), Lookup( 4924 ));
   text = text.Replace(Lookup( 7904 ), Lookup( 4948 ));
   text = text.Replace(Lookup( 7914 ), Lookup( 4970 ));
   // Start of the repeated second phase, keys 7924 to 9194. These are paired with the same targets
   // as keys 4976 to 6964, apart from a few steps. Because it runs after both earlier passes, it
   // also catches its keys wherever those passes produced them.
   text = text.Replace(Lookup( 7924 ), Lookup( 4986 ));
   text = text.Replace(Lookup( 7934 ), Lookup( 5002 ));
   text = text.Replace(Lookup( 7944 ), Lookup( 2588 ));
   text = text.Replace(Lookup( 7954 ), Lookup( 5028 ));
   text = text.Replace(Lookup( 7964 ), Lookup( 5044 ));
   // Differs from its counterpart in the second phase: this key maps to id 2566, not id 5060.
   text = text.Replace(Lookup( 7974 ), Lookup( 2566 ));
   text = text.Replace(Lookup( 7984 ), Lookup( 2630 ));
   text = text.Replace(Lookup( 7994 ), Lookup( 2610 ));
   text = text.Replace(Lookup( 8004 ), Lookup( 5096 ));
   text = text.Replace(Lookup( 8014 ), Lookup( 5112 ));
   text = text.Replace(Lookup( 8024 ), Lookup( 5128 ));
   text = text.Replace(Lookup( 8034 ), Lookup( 5144 ));
   text = text.Replace(Lookup( 8044 ), Lookup( 5160 ));
   text = text.Replace(Lookup( 8054 ), Lookup( 2472 ));
   text = text.Replace(Lookup( 8064 ), Lookup( 5186 ));
   text = text.Replace(Lookup( 8074 ), Lookup( 5202 ));
   text = text.Replace(Lookup( 8084 ), Lookup( 5218 ));
   text = text.Replace(Lookup( 8094 ), Lookup( 5234 ));
   text = text.Replace(Lookup( 8104 ), Lookup( 5250 ));
   text = text.Replace(Lookup( 8114 ), Lookup( 5266 ));
   text = text.Replace(Lookup( 8124 ), Lookup( 5282 ));
   text = text.Replace(Lookup( 8134 ), Lookup( 5298 ));
   text = text.Replace(Lookup( 8144 ), Lookup( 5314 ));
   text = text.Replace(Lookup( 8154 ), Lookup( 5330 ));
   text = text.Replace(Lookup( 8164 ), Lookup( 5346 ));
   text = text.Replace(Lookup( 8174 ), Lookup( 5362 ));
   text = text.Replace(Lookup( 8184 ), Lookup( 5378 ));
   text = text.Replace(Lookup( 8194 ), Lookup( 5394 ));
   text = text.Replace(Lookup( 8204 ), Lookup( 2648 ));
   // Repeats the very first pair, key 2556 to id 2566. At this point it replaces any id-2556
   // string still present, including one formed by the hundreds of steps in between, which the
   // opening step could not have seen.
   text = text.Replace(Lookup( 2556 ), Lookup( 2566 ));
   // Key 8214 maps to id 2666, as keys 2654 and 5420 do earlier, giving three keys that converge
   // on that string.
   text = text.Replace(Lookup( 8214 ), Lookup( 2666 ));
   text = text.Replace(Lookup( 8224 ), Lookup( 5440 ));
   text = text.Replace(Lookup( 8234 ), Lookup( 5456 ));
   text = text.Replace(Lookup( 8244 ), Lookup( 5472 ));
   text = text.Replace(Lookup( 8254 ), Lookup( 5488 ));
   text = text.Replace(Lookup( 8264 ), Lookup( 5504 ));
   text = text.Replace(Lookup( 8274 ), Lookup( 5520 ));
   text = text.Replace(Lookup( 8284 ), Lookup( 5536 ));
   text = text.Replace(Lookup( 8294 ), Lookup( 5552 ));
   text = text.Replace(Lookup( 8304 ), Lookup( 5568 ));
   text = text.Replace(Lookup( 8314 ), Lookup( 5584 ));
   text = text.Replace(Lookup( 8324 ), Lookup( 5600 ));
   text = text.Replace(Lookup( 8334 ), Lookup( 5616 ));
   text = text.Replace(Lookup( 8344 ), Lookup( 5632 ));
   text = text.Replace(Lookup( 8354 ), Lookup( 5648 ));
   text = text.Replace(Lookup( 8364 ), Lookup( 5664 ));
   text = text.Replace(Lookup( 8374 ), Lookup( 5680 ));
   text = text.Replace(Lookup( 8384 ), Lookup( 5696 ));
   text = text.Replace(Lookup( 8394 ), Lookup( 5712 ));
   text = text.Replace(Lookup( 8404 ), Lookup( 5728 ));
   text = text.Replace(Lookup( 8414 ), Lookup( 5744 ));
   text = text.Replace(Lookup( 8424 ), Lookup( 5760 ));
   text = text.Replace(Lookup( 8434 ), Lookup( 5776 ));
   text = text.Replace(Lookup( 8444 ), Lookup( 5792 ));
   text = text.Replace(Lookup( 8454 ), Lookup( 5808 ));
   text = text.Replace(Lookup( 8464 ), Lookup( 5824 ));
   text = text.Replace(Lookup( 8474 ), Lookup( 5840 ));
   text = text.Replace(Lookup( 8484 ), Lookup( 5856 ));
   text = text.Replace(Lookup( 8494 ), Lookup( 5872 ));
   text = text.Replace(Lookup( 8504 ), Lookup( 5888 ));
   // Fourth key mapping to id 4986, after keys 4976, 5894 and 7924.
   text = text.Replace(Lookup( 8514 ), Lookup( 4986 ));
   text = text.Replace(Lookup( 8524 ), Lookup( 5914 ));
   text = text.Replace(Lookup( 8534 ), Lookup( 5930 ));
   text = text.Replace(Lookup( 8544 ), Lookup( 5946 ));
   text = text.Replace(Lookup( 8554 ), Lookup( 5962 ));
   text = text.Replace(Lookup( 8564 ), Lookup( 5978 ));
   text = text.Replace(Lookup( 8574 ), Lookup( 5994 ));
   text = text.Replace(Lookup( 8584 ), Lookup( 6010 ));
   text = text.Replace(Lookup( 8594 ), Lookup( 6026 ));
   text = text.Replace(Lookup( 8604 ), Lookup( 6042 ));
   text = text.Replace(Lookup( 8614 ), Lookup( 6058 ));
   text = text.Replace(Lookup( 8624 ), Lookup( 6074 ));
   text = text.Replace(Lookup( 8634 ), Lookup( 6090 ));
   text = text.Replace(Lookup( 8644 ), Lookup( 6106 ));
   text = text.Replace(Lookup( 8654 ), Lookup( 6122 ));
   text = text.Replace(Lookup( 8664 ), Lookup( 6138 ));
   text = text.Replace(Lookup( 8674 ), Lookup( 6154 ));
   text = text.Replace(Lookup( 8684 ), Lookup( 6170 ));
   text = text.Replace(Lookup( 8694 ), Lookup( 6186 ));
   text = text.Replace(Lookup( 8704 ), Lookup( 6202 ));
   text = text.Replace(Lookup( 8714 ), Lookup( 6218 ));
   text = text.Replace(Lookup( 8724 ), Lookup( 6234 ));
   text = text.Replace(Lookup( 8734 ), Lookup( 6250 ));
   text = text.Replace(Lookup( 8744 ), Lookup( 6266 ));
   text = text.Replace(Lookup( 8754 ), Lookup( 6282 ));
   text = text.Replace(Lookup( 8764 ), Lookup( 6298 ));
   text = text.Replace(Lookup( 8774 ), Lookup( 6314 ));
   text = text.Replace(Lookup( 8784 ), Lookup( 6330 ));
   text = text.Replace(Lookup( 8794 ), Lookup( 6346 ));
   text = text.Replace(Lookup( 8804 ), Lookup( 6362 ));
   text = text.Replace(Lookup( 8814 ), Lookup( 6378 ));
   text = text.Replace(Lookup( 8824 ), Lookup( 6394 ));
   text = text.Replace(Lookup( 8834 ), Lookup( 6410 ));
   text = text.Replace(Lookup( 8844 ), Lookup( 6426 ));
   text = text.Replace(Lookup( 8854 ), Lookup( 6442 ));
   // Deletion counterpart of key 6448. It removes the id-8864 string wherever it occurs at this
   // stage.
   text = text.Replace(Lookup( 8864 ), "");
   text = text.Replace(Lookup( 8874 ), Lookup( 5962 ));
   text = text.Replace(Lookup( 8884 ), Lookup( 6478 ));
   text = text.Replace(Lookup( 8894 ), Lookup( 6494 ));
   text = text.Replace(Lookup( 8904 ), Lookup( 6510 ));
   text = text.Replace(Lookup( 8914 ), Lookup( 6526 ));
   text = text.Replace(Lookup( 8924 ), Lookup( 6542 ));
   text = text.Replace(Lookup( 8934 ), Lookup( 6558 ));
   text = text.Replace(Lookup( 8944 ), Lookup( 6574 ));
   text = text.Replace(Lookup( 8954 ), Lookup( 6590 ));
   text = text.Replace(Lookup( 8964 ), Lookup( 6606 ));
   text = text.Replace(Lookup( 8974 ), Lookup( 6622 ));
   text = text.Replace(Lookup( 8984 ), Lookup( 6638 ));
   text = text.Replace(Lookup( 8994 ), Lookup( 6654 ));
   text = text.Replace(Lookup( 9004 ), Lookup( 6670 ));
   text = text.Replace(Lookup( 9014 ), Lookup( 6686 ));
   text = text.Replace(Lookup( 9024 ), Lookup( 6702 ));
   text = text.Replace(Lookup( 9034 ), Lookup( 6718 ));
   text = text.Replace(Lookup( 9044 ), Lookup( 6734 ));
   text = text.Replace(Lookup( 9054 ), Lookup( 6750 ));
   text = text.Replace(Lookup( 9064 ), Lookup( 6766 ));
   text = text.Replace(Lookup( 9074 ), Lookup( 6782 ));
   text = text.Replace(Lookup( 9084 ), Lookup( 6798 ));
   text = text.Replace(Lookup( 9094 ), Lookup( 6814 ));
   text = text.Replace(Lookup( 9104 ), Lookup( 6830 ));
   text = text.Replace(Lookup( 9114 ), Lookup( 6846 ));
   text = text.Replace(Lookup( 9124 ), Lookup( 6862 ));
   text = text.Replace(Lookup( 9134 ), Lookup( 6878 ));
   text = text.Replace(Lookup( 9144 ), Lookup( 6894 ));
   text = text.Replace(Lookup( 9154 ), Lookup( 6910 ));
   text = text.Replace(Lookup( 9164 ), Lookup( 6926 ));
   text = text.Replace(Lookup( 9174 ), Lookup( 6942 ));
   text = text.Replace(Lookup( 9184 ), Lookup( 6958 ));
   // Deletion counterpart of key 6964. It closes the repeated phase before the third pass over the
   // first run's targets begins.
   text = text.Replace(Lookup( 9194 ), "");
   // Third pass over the first run's targets, keys 9204 through 10144, 95 steps. Its replacement
   // values match, in the same order, those of the run from key 6974 to key 7914, including the
   // shifted positions of ids 3422 and 3448.
   text = text.Replace(Lookup( 9204 ), Lookup( 2706 ));
   text = text.Replace(Lookup( 9214 ), Lookup( 2728 ));
   text = text.Replace(Lookup( 9224 ), Lookup( 2752 ));
   text = text.Replace(Lookup( 9234 ), Lookup( 2778 ));
   text = text.Replace(Lookup( 9244 ), Lookup( 2798 ));
   text = text.Replace(Lookup( 9254 ), Lookup( 2824 ));
   text = text.Replace(Lookup( 9264 ), Lookup( 2846 ));
   text = text.Replace(Lookup( 9274 ), Lookup( 2866 ));
   text = text.Replace(Lookup( 9284 ), Lookup( 2888 ));
   text = text.Replace(Lookup( 9294 ), Lookup( 2910 ));
   text = text.Replace(Lookup( 9304 ), Lookup( 2934 ));
   text = text.Replace(Lookup( 9314 ), Lookup( 2954 ));
   text = text.Replace(Lookup( 9324 ), Lookup( 2974 ));
   text = text.Replace(Lookup( 9334 ), Lookup( 2994 ));
   text = text.Replace(Lookup( 9344 ), Lookup( 3016 ));
   text = text.Replace(Lookup( 9354 ), Lookup( 3036 ));
   text = text.Replace(Lookup( 9364 ), Lookup( 3062 ));
   text = text.Replace(Lookup( 9374 ), Lookup( 3084 ));
   text = text.Replace(Lookup( 9384 ), Lookup( 3106 ));
   text = text.Replace(Lookup( 9394 ), Lookup( 3130 ));
   text = text.Replace(Lookup( 9404 ), Lookup( 3154 ));
   text = text.Replace(Lookup( 9414 ), Lookup( 3176 ));
   text = text.Replace(Lookup( 9424 ), Lookup( 3202 ));
   text = text.Replace(Lookup( 9434 ), Lookup( 3226 ));
   text = text.Replace(Lookup( 9444 ), Lookup( 3248 ));
   text = text.Replace(Lookup( 9454 ), Lookup( 3270 ));
   text = text.Replace(Lookup( 9464 ), Lookup( 3294 ));
   text = text.Replace(Lookup( 9474 ), Lookup( 3320 ));
   text = text.Replace(Lookup( 9484 ), Lookup( 3346 ));
   text = text.Replace(Lookup( 9494 ), Lookup( 3372 ));
   text = text.Replace(Lookup( 9504 ), Lookup( 3398 ));
   text = text.Replace(Lookup( 9514 ), Lookup( 3474 ));
   text = text.Replace(Lookup( 9524 ), Lookup( 3500 ));
   // Third key mapping to id 3524, and the last mapping onto it before that string is deleted
   // further down.
   text = text.Replace(Lookup( 9534 ), Lookup( 3524 ));
   text = text.Replace(Lookup( 9544 ), Lookup( 3550 ));
   text = text.Replace(Lookup( 9554 ), Lookup( 3572 ));
   text = text.Replace(Lookup( 9564 ), Lookup( 3596 ));
   text = text.Replace(Lookup( 9574 ), Lookup( 3620 ));
   text = text.Replace(Lookup( 9584 ), Lookup( 3646 ));
   text = text.Replace(Lookup( 9594 ), Lookup( 3672 ));
   text = text.Replace(Lookup( 9604 ), Lookup( 3698 ));
   text = text.Replace(Lookup( 9614 ), Lookup( 3722 ));
   text = text.Replace(Lookup( 9624 ), Lookup( 3744 ));
   text = text.Replace(Lookup( 9634 ), Lookup( 3770 ));
   text = text.Replace(Lookup( 9644 ), Lookup( 3796 ));
   text = text.Replace(Lookup( 9654 ), Lookup( 3820 ));
   text = text.Replace(Lookup( 9664 ), Lookup( 3842 ));
   text = text.Replace(Lookup( 9674 ), Lookup( 3862 ));
   text = text.Replace(Lookup( 9684 ), Lookup( 3888 ));
   text = text.Replace(Lookup( 9694 ), Lookup( 3914 ));
   text = text.Replace(Lookup( 9704 ), Lookup( 3940 ));
   text = text.Replace(Lookup( 9714 ), Lookup( 3964 ));
   text = text.Replace(Lookup( 9724 ), Lookup( 3990 ));
   text = text.Replace(Lookup( 9734 ), Lookup( 4012 ));
   // Same shifted position for id 3422 as key 7514 in the previous pass.
   text = text.Replace(Lookup( 9744 ), Lookup( 3422 ));
   text = text.Replace(Lookup( 9754 ), Lookup( 4038 ));
   text = text.Replace(Lookup( 9764 ), Lookup( 4064 ));
   text = text.Replace(Lookup( 9774 ), Lookup( 4090 ));
   text = text.Replace(Lookup( 9784 ), Lookup( 4114 ));
   text = text.Replace(Lookup( 9794 ), Lookup( 4136 ));
   text = text.Replace(Lookup( 9804 ), Lookup( 4162 ));
   text = text.Replace(Lookup( 9814 ), Lookup( 4186 ));
   text = text.Replace(Lookup( 9824 ), Lookup( 4210 ));
   text = text.Replace(Lookup( 9834 ), Lookup( 4236 ));
   text = text.Replace(Lookup( 9844 ), Lookup( 4262 ));
   text = text.Replace(Lookup( 9854 ), Lookup( 4286 ));
   text = text.Replace(Lookup( 9864 ), Lookup( 4312 ));
   text = text.Replace(Lookup( 9874 ), Lookup( 4334 ));
   text = text.Replace(Lookup( 9884 ), Lookup( 4358 ));
   text = text.Replace(Lookup( 9894 ), Lookup( 4382 ));
   text = text.Replace(Lookup( 9904 ), Lookup( 4408 ));
   text = text.Replace(Lookup( 9914 ), Lookup( 4434 ));
   text = text.Replace(Lookup( 9924 ), Lookup( 4460 ));
   text = text.Replace(Lookup( 9934 ), Lookup( 4484 ));
   text = text.Replace(Lookup( 9944 ), Lookup( 4506 ));
   text = text.Replace(Lookup( 9954 ), Lookup( 4532 ));
   text = text.Replace(Lookup( 9964 ), Lookup( 4558 ));
   text = text.Replace(Lookup( 9974 ), Lookup( 4582 ));
   text = text.Replace(Lookup( 9984 ), Lookup( 4604 ));
   text = text.Replace(Lookup( 9994 ), Lookup( 4624 ));
   text = text.Replace(Lookup( 10004 ), Lookup( 4650 ));
   text = text.Replace(Lookup( 10014 ), Lookup( 4676 ));
   text = text.Replace(Lookup( 10024 ), Lookup( 4702 ));
   text = text.Replace(Lookup( 10034 ), Lookup( 4726 ));
   text = text.Replace(Lookup( 10044 ), Lookup( 4752 ));
   text = text.Replace(Lookup( 10054 ), Lookup( 4774 ));
   // Same shifted position for id 3448 as key 7834 in the previous pass.
   text = text.Replace(Lookup( 10064 ), Lookup( 3448 ));
   text = text.Replace(Lookup( 10074 ), Lookup( 4800 ));
   text = text.Replace(Lookup( 10084 ), Lookup( 4826 ));
   text = text.Replace(Lookup( 10094 ), Lookup( 4852 ));
   text = text.Replace(Lookup( 10104 ), Lookup( 4876 ));
   text = text.Replace(Lookup( 10114 ), Lookup( 4898 ));
   text = text.Replace(Lookup( 10124 ), Lookup( 4924 ));
   text = text.Replace(Lookup( 10134 ), Lookup( 4948 ));
   // Last mapping step; only deletions and the regex stage follow.
   text = text.Replace(Lookup( 10144 ), Lookup( 4970 ));
   // Uses id 3524, the replacement value of three earlier steps (keys 3506, 7304 and 9534), as a
   // search key and deletes it. Every copy of that string still in the text is removed before the
   // regex stage, whether it came from the input or from those steps. If this step ran earlier,
   // copies made by mappings after it would remain in the output.
   text = text.Replace(Lookup( 3524 ), "");
   // The last two literal deletions, keys 10154 and 10164, run after every mapping. They strip
   // their strings from the input and also wherever earlier replacements produced them.
   text = text.Replace(Lookup( 10154 ), "");
   text = text.Replace(Lookup( 10164 ), "");
   // Regex stage. Unlike the literal steps, each pattern matches case-insensitively, and
   // Singleline makes '.' match newline characters too, so one match can span several lines. The
   // replacement strings use .NET substitution syntax, so a '$' in them refers to a captured
   // group, and '$$' gives a literal dollar sign, rather than being copied as written. An invalid
   // pattern in the table raises ArgumentException here.
   text = Regex.Replace(text, Lookup( 10172 ), Lookup( 10198 ), RegexOptions.IgnoreCase | RegexOptions.Singleline);
   // The static Regex.Replace keeps a small cache of recently parsed patterns, so repeated
   // CleanText calls normally avoid parsing these three again. No timeout is passed, so the
   // default match timeout applies to each call.
   text = Regex.Replace(text, Lookup( 10212 ), Lookup( 10238 ), RegexOptions.IgnoreCase | RegexOptions.Singleline);
   // Runs on the output of the two previous rewrites, so its pattern sees text they have already
   // changed. Swapping the order of the three regex steps, or moving them before the literal
   // stage, can change the result.
   text = Regex.Replace(text, Lookup( 10252 ), Lookup( 10278 ), RegexOptions.IgnoreCase | RegexOptions.Singleline);
   // Strings are immutable and text is a local copy of the reference, so the caller's original
   // string is left untouched and the cleaned version is returned.
   return text;
  }
 }
}

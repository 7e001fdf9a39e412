// The game's server stand-in: answers each message id the game sends, from the accounts it keeps in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>
    /// The values of the game's ServerRetCode.
    /// </summary>
    public enum ServerRetCode
    {
        success = 0,
        dbopfail = 1,
        errorMsgdata = 2,
        netError = 3,
        notexits = 99,
        transHasSuc = 100,
        transInProcess = 101,
        transFailed = 102
    }

    /// <summary>
    /// One account: the code the game shows as its user id, the device and platform ids bound to it,
    /// and what the game uploaded, one record per query (qac, qtr, qhd, qav, qtp, qes, qir, qus).
    /// </summary>
    public class Account
    {
        public string code;
        public bool created;
        public Dictionary<string, JsonObject> records = new Dictionary<string, JsonObject>();
    }

    /// <summary>
    /// Takes one request frame {"msgid","cseq","data"} and gives the reply frame
    /// {"msgid","cseq","sseq","code","data"}, as WebScoketControl.UnPack and BusinessDataParser read it.
    /// Safe to call from several connections at once.
    /// </summary>
    public class Server
    {
        // Groups of the weekly league hold at most this many players: LeagueLevDataManager.MergeRanks
        // keeps at least 3 of its 20 places for local rivals.
        const int leagueGroupSize = 17;

        static readonly JsonSerializerOptions jsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        const string codeChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        readonly object gate = new object();
        readonly Random random = new Random();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<string, string> accountOfMac = new Dictionary<string, string>();
        readonly Dictionary<string, string> accountOfPlat = new Dictionary<string, string>();
        readonly HashSet<string> doneTransactions = new HashSet<string>();
        readonly Dictionary<string, MatchRequest> lastMatchRequest = new Dictionary<string, MatchRequest>();
        readonly Dictionary<string, List<JsonObject>> leagues = new Dictionary<string, List<JsonObject>>();
        readonly Dictionary<string, int> leagueOfPlayer = new Dictionary<string, int>();
        int sseq;
        int newestGameVersion;
        int robotCount;

        /// <summary>Clock of the server; a test may set it.</summary>
        public Func<DateTime> Now = () => DateTime.Now;

        /// <summary>Gets one line per message.</summary>
        public Action<string> Log;

        public string Handle(string json)
        {
            JsonObject req = null;
            try
            {
                req = JsonNode.Parse(json) as JsonObject;
            }
            catch (JsonException)
            {
            }

            string msgId = req == null ? string.Empty : Str(req["msgid"]);
            int cseq = req == null ? 0 : Int(req["cseq"]);
            JsonObject data = req == null ? null : req["data"] as JsonObject;

            lock (gate)
            {
                sseq++;
                JsonObject reply = new JsonObject();
                ServerRetCode code = req == null || data == null ? ServerRetCode.errorMsgdata : Dispatch(msgId, cseq, data, reply);

                JsonObject ack = new JsonObject();
                ack["msgid"] = msgId;
                ack["cseq"] = cseq;
                ack["sseq"] = sseq;
                ack["code"] = (int)code;
                ack["data"] = reply;

                if (Log != null)
                {
                    string account = data == null ? string.Empty : Str(data["account"]);
                    Log(msgId + " cseq=" + cseq + (account == string.Empty ? string.Empty : " account=" + account) + " -> " + code);
                }
                return ack.ToJsonString(jsonOut);
            }
        }

        ServerRetCode Dispatch(string msgId, int cseq, JsonObject data, JsonObject reply)
        {
            switch (msgId)
            {
                case "cgv":
                    reply["gameversion"] = newestGameVersion;
                    return ServerRetCode.success;
                case "lgn":
                    return Login(data, reply);
                case "cac":
                    return CreateAccount(data, reply);
                case "fac":
                    return CheckAccountExist(data, reply);
                case "bpa":
                    return BindPlatAccount(data, reply);
                case "acd":
                    return ActiveAccountCode(data, reply);
                case "ast":
                    reply["stime"] = TimeText(Now());
                    reply["week"] = CurrentWeek();
                    return ServerRetCode.success;
                case "qss":
                    // The server answers, so it is up: status 1 lets the game go on to billing or video.
                    reply["status"] = 1;
                    reply["serverId"] = Int(data["serverId"]);
                    return ServerRetCode.success;
                case "rhb":
                    return ServerRetCode.success;

                case "uac":
                case "sgd":
                case "sdm":
                case "ssm":
                case "ulv":
                case "upr":
                case "uia":
                case "ull":
                    return Upload(data, "qac");
                case "utr":
                    return Upload(data, "qtr");
                case "uuh":
                    return Upload(data, "qhd");
                case "uua":
                    return Upload(data, "qav");
                case "utp":
                    return Upload(data, "qtp");
                case "uae":
                    return Upload(data, "qes");
                case "uir":
                    return Upload(data, "qir");
                case "uus":
                    return Upload(data, "qus");
                case "uoe":
                    return UpdateOneEquip(data);

                case "qac":
                case "qtr":
                case "qhd":
                case "qav":
                case "qtp":
                case "qes":
                case "qir":
                case "qus":
                    return Query(msgId, data, reply);

                case "rfc":
                case "vdc":
                case "vfc":
                case "rdc":
                case "rtc":
                case "rsc":
                case "vsc":
                case "tpc":
                    return RewardChest(data, reply);

                case "dsp":
                case "dbe":
                case "dbc":
                case "dbb":
                case "dbt":
                case "dbh":
                case "dbn":
                case "dbs":
                    return DiamondPurchase(data, reply);

                case "id1":
                case "id2":
                case "id3":
                case "id4":
                case "id5":
                case "id6":
                case "ifs":
                case "ime":
                case "ite":
                case "is2":
                case "is3":
                case "is4":
                case "is5":
                case "is6":
                case "is7":
                case "is8":
                case "ira":
                case "ius":
                case "idr":
                case "ihp":
                    return IapTransaction(msgId, cseq, data, reply);

                case "mcp":
                    return MatchPlayer(data, reply);
                case "upwn":
                    return UploadWeekWinnings(data, reply);
                case "fwlg":
                    return FinishWeekLeague(data, reply);
                case "qatr":
                    return QueryTrophiesRanks(data, reply);
                default:
                    return ServerRetCode.errorMsgdata;
            }
        }

        #region account
        ServerRetCode Login(JsonObject data, JsonObject reply)
        {
            string mac = Str(data["mac"]);
            string platId = Str(data["platid"]);

            // The platform account wins over the device, so a bound player gets the same account on a
            // new device.
            Account account = null;
            string code;
            if (platId != string.Empty && accountOfPlat.TryGetValue(platId, out code))
            {
                account = accounts[code];
            }
            if (account == null && mac != string.Empty && accountOfMac.TryGetValue(mac, out code))
            {
                account = accounts[code];
            }
            if (account == null)
            {
                account = NewAccount(NewCode());
            }
            // A device without an identification gets one; GameDataManager.CheckNewMac keeps it.
            if (mac == string.Empty)
            {
                mac = Guid.NewGuid().ToString("N");
            }
            accountOfMac[mac] = account.code;

            newestGameVersion = Math.Max(newestGameVersion, Int(data["gameversion"]));

            reply["account"] = account.code;
            reply["mac"] = mac;
            reply["mtime"] = TimeText(Now());
            reply["week"] = CurrentWeek();
            reply["newuser"] = !account.created;
            return ServerRetCode.success;
        }

        ServerRetCode CreateAccount(JsonObject data, JsonObject reply)
        {
            string code = Str(data["account"]);
            if (code == string.Empty)
            {
                return ServerRetCode.errorMsgdata;
            }
            Account account;
            if (!accounts.TryGetValue(code, out account))
            {
                account = NewAccount(code);
            }
            account.created = true;
            string mac = Str(data["mac"]);
            if (mac != string.Empty)
            {
                accountOfMac[mac] = code;
            }
            reply["account"] = code;
            return ServerRetCode.success;
        }

        ServerRetCode CheckAccountExist(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null || !account.created)
            {
                return ServerRetCode.notexits;
            }
            reply["account"] = account.code;
            return ServerRetCode.success;
        }

        ServerRetCode BindPlatAccount(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            string platId = Str(data["platid"]);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            if (platId == string.Empty)
            {
                return ServerRetCode.errorMsgdata;
            }
            // A platform id already bound elsewhere keeps its account; the game then switches to it.
            string bound;
            if (accountOfPlat.TryGetValue(platId, out bound))
            {
                reply["account"] = bound;
                return ServerRetCode.success;
            }
            accountOfPlat[platId] = account.code;
            reply["account"] = account.code;
            return ServerRetCode.success;
        }

        ServerRetCode ActiveAccountCode(JsonObject data, JsonObject reply)
        {
            string code = Str(data["code"]).ToUpperInvariant();
            Account account;
            if (!accounts.TryGetValue(code, out account) || !account.created)
            {
                return ServerRetCode.notexits;
            }
            // The device (and its platform account) now log in to the restored account.
            string mac = Str(data["mac"]);
            if (mac != string.Empty)
            {
                accountOfMac[mac] = code;
            }
            string platId = Str(data["platid"]);
            if (Str(data["hasPlatAcc"]).ToLowerInvariant() == "true" && platId != string.Empty)
            {
                accountOfPlat[platId] = code;
            }
            reply["account"] = code;
            return ServerRetCode.success;
        }

        Account NewAccount(string code)
        {
            Account account = new Account();
            account.code = code;
            accounts[code] = account;
            return account;
        }

        // Six characters, as LoadDataBorder asks the player to type the code (upper-cased).
        string NewCode()
        {
            while (true)
            {
                char[] c = new char[6];
                for (int i = 0; i < c.Length; i++)
                {
                    c[i] = codeChars[random.Next(codeChars.Length)];
                }
                string code = new string(c);
                if (!accounts.ContainsKey(code))
                {
                    return code;
                }
            }
        }

        Account Find(JsonObject data)
        {
            Account account;
            accounts.TryGetValue(Str(data["account"]), out account);
            return account;
        }
        #endregion

        #region uploads and queries
        /// <summary>
        /// The record a query answers. A new account's qac record holds what
        /// GameDataManager.LoadGameData gives a new game (1000 coins, level 1, 5 stamina, 3 of each
        /// prop) and league level 1; the other records start empty, which the game reads as "nothing
        /// on the server".
        /// </summary>
        JsonObject Record(Account account, string query)
        {
            JsonObject record;
            if (!account.records.TryGetValue(query, out record))
            {
                record = new JsonObject();
                if (query == "qac")
                {
                    record["coin"] = 1000;
                    record["diamond"] = 0;
                    record["exp"] = 0;
                    record["level"] = 1;
                    record["stamina"] = 5;
                    record["nowind"] = 3;
                    record["roomin"] = 3;
                    record["bullseye"] = 3;
                    record["iapTotal"] = 0;
                    record["leagueLev"] = 1;
                }
                account.records[query] = record;
            }
            return record;
        }

        ServerRetCode Upload(JsonObject data, string query)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            JsonObject record = Record(account, query);
            foreach (KeyValuePair<string, JsonNode> field in data)
            {
                if (field.Key == "account")
                {
                    continue;
                }
                // uae sends its lists as JSON text; they are kept as lists, as qes answers them.
                if (query == "qes" && (field.Key == "equipIds" || field.Key == "equipcounts" || field.Key == "equiplevs"))
                {
                    record[field.Key] = ToArray(IntList(field.Value));
                    continue;
                }
                record[field.Key] = field.Value == null ? null : field.Value.DeepClone();
            }
            return ServerRetCode.success;
        }

        ServerRetCode UpdateOneEquip(JsonObject data)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            int equipId = Int(data["equipId"]);
            if (equipId <= 0)
            {
                return ServerRetCode.errorMsgdata;
            }
            int index = EquipIndex(account, equipId);
            JsonObject record = Record(account, "qes");
            record["equipcounts"] = ToArray(SetAt(IntList(record["equipcounts"]), index, Int(data["count"])));
            record["equiplevs"] = ToArray(SetAt(IntList(record["equiplevs"]), index, Int(data["lev"])));
            return ServerRetCode.success;
        }

        ServerRetCode Query(string msgId, JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            foreach (KeyValuePair<string, JsonNode> field in Record(account, msgId))
            {
                reply[field.Key] = field.Value == null ? null : field.Value.DeepClone();
            }
            reply["account"] = account.code;
            return ServerRetCode.success;
        }

        // Position of an equip in the qes lists: where uae put its id, else id - 1 (EquipDataManager
        // lists equips 1..n in order).
        int EquipIndex(Account account, int equipId)
        {
            List<int> ids = IntList(Record(account, "qes")["equipIds"]);
            int index = ids.IndexOf(equipId);
            return index >= 0 ? index : equipId - 1;
        }
        #endregion

        #region rewards and purchases
        /// <summary>
        /// Adds what a chest, a purchase or a pack gives to the account: coin, diamond, props,
        /// stamina, equips [{equipId,count}] and heads (JSON text of head ids). Purchases leave the
        /// currencies out: the game books them as offline changes and reports them at its next login.
        /// </summary>
        void AddRewards(Account account, JsonObject data, bool currencies = true)
        {
            JsonObject acc = Record(account, "qac");
            foreach (string key in currencies ? new string[] { "coin", "diamond", "nowind", "roomin", "stamina" } : new string[0])
            {
                if (data[key] != null)
                {
                    acc[key] = Int(acc[key]) + Int(data[key]);
                }
            }

            JsonArray equips = data["equips"] as JsonArray;
            if (equips != null)
            {
                JsonObject record = Record(account, "qes");
                List<int> counts = IntList(record["equipcounts"]);
                foreach (JsonNode equip in equips)
                {
                    if (equip == null)
                    {
                        continue;
                    }
                    int index = EquipIndex(account, Int(equip["equipId"]));
                    if (index < 0)
                    {
                        continue;
                    }
                    int old = index < counts.Count ? counts[index] : 0;
                    counts = SetAt(counts, index, old + Int(equip["count"]));
                }
                record["equipcounts"] = ToArray(counts);
            }

            if (data["heads"] != null)
            {
                JsonObject record = Record(account, "qhd");
                List<int> owned = IntList(record["owned"]);
                foreach (int head in IntList(data["heads"]))
                {
                    if (!owned.Contains(head))
                    {
                        owned.Add(head);
                    }
                }
                // The game reads "owned" as JSON text.
                record["owned"] = ToArray(owned).ToJsonString();
            }
        }

        void ReplyPurse(Account account, JsonObject reply)
        {
            JsonObject acc = Record(account, "qac");
            reply["account"] = account.code;
            reply["coin"] = Int(acc["coin"]);
            reply["diamond"] = Int(acc["diamond"]);
        }

        ServerRetCode RewardChest(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            AddRewards(account, data);
            ReplyPurse(account, reply);
            return ServerRetCode.success;
        }

        /// <summary>
        /// Checks that the account holds "cost" diamonds for what the request lists; too few diamonds
        /// reject the purchase with transFailed and change nothing.
        /// </summary>
        ServerRetCode DiamondPurchase(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            int cost = Int(data["cost"]);
            if (cost < 0)
            {
                return ServerRetCode.errorMsgdata;
            }
            JsonObject acc = Record(account, "qac");
            int diamond = Int(acc["diamond"]);
            if (diamond < cost)
            {
                ReplyPurse(account, reply);
                return ServerRetCode.transFailed;
            }
            AddRewards(account, data, false);
            ReplyPurse(account, reply);
            return ServerRetCode.success;
        }

        /// <summary>
        /// A store purchase (sent by NetManager.SendTransToWs, resent with the same cseq until it
        /// succeeds): given once, then answered with transHasSuc.
        /// </summary>
        ServerRetCode IapTransaction(string msgId, int cseq, JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            string key = account.code + "|" + msgId + "|" + cseq;
            if (doneTransactions.Contains(key))
            {
                ReplyPurse(account, reply);
                return ServerRetCode.transHasSuc;
            }
            doneTransactions.Add(key);

            AddRewards(account, data, false);
            JsonObject acc = Record(account, "qac");
            acc["iapTotal"] = Num(acc["iapTotal"]) + Num(data["price"]);
            JsonObject flags = data["iapRec"] as JsonObject;
            if (flags != null)
            {
                JsonObject rec = Record(account, "qir");
                foreach (KeyValuePair<string, JsonNode> flag in flags)
                {
                    rec[flag.Key] = flag.Value == null ? null : flag.Value.DeepClone();
                }
            }
            ReplyPurse(account, reply);
            return ServerRetCode.success;
        }
        #endregion

        #region match and league
        /// <summary>
        /// Finds an opponent for the match screen: another account that asked for the same mode, else
        /// the held account whose trophies are nearest, else a robot made from the asker's own record.
        /// Answers "playsers" with both rows; "order" 1 plays first.
        /// </summary>
        ServerRetCode MatchPlayer(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            int mode = Int(data["mode"]);
            int trophies = Int(data["trophies"]);
            List<int> equips = IntList(data["equips "] ?? data["equips"]);

            JsonObject self = new JsonObject();
            self["account"] = account.code;
            self["name"] = Str(data["name"]);
            self["country"] = Int(data["country"]);
            self["head"] = Int(data["head"]);
            self["trophies"] = trophies;
            self["equips"] = ToArray(equips);

            // The latest other player who asked for this mode in the last minute.
            JsonObject other = null;
            DateTime now = Now();
            MatchRequest latest = null;
            foreach (KeyValuePair<string, MatchRequest> waiting in lastMatchRequest)
            {
                if (waiting.Key != account.code && waiting.Value.mode == mode
                    && (now - waiting.Value.time).TotalSeconds <= 60
                    && (latest == null || waiting.Value.time > latest.time))
                {
                    latest = waiting.Value;
                }
            }
            if (latest != null)
            {
                other = (JsonObject)latest.row.DeepClone();
            }
            if (other == null)
            {
                other = NearestAccountRow(account, trophies, equips);
            }
            if (other == null)
            {
                robotCount++;
                int spread = Math.Max(1, trophies / 10);
                other = new JsonObject();
                other["account"] = "robot" + robotCount;
                other["name"] = "Robot" + robotCount;
                other["country"] = Int(data["country"]);
                other["head"] = Int(data["head"]);
                other["trophies"] = Math.Max(0, trophies + random.Next(-spread, spread + 1));
                other["equips"] = ToArray(equips);
            }

            MatchRequest request = new MatchRequest();
            request.mode = mode;
            request.time = now;
            request.row = (JsonObject)self.DeepClone();
            lastMatchRequest[account.code] = request;

            int first = random.Next(1, 3);
            self["order"] = first;
            other["order"] = 3 - first;
            JsonArray rows = new JsonArray();
            rows.Add(self);
            rows.Add(other);
            reply["playsers"] = rows;
            return ServerRetCode.success;
        }

        class MatchRequest
        {
            public int mode;
            public DateTime time;
            public JsonObject row;
        }

        JsonObject NearestAccountRow(Account asker, int trophies, List<int> equips)
        {
            JsonObject best = null;
            int bestGap = int.MaxValue;
            foreach (Account account in accounts.Values)
            {
                JsonObject tp;
                if (account == asker || !account.records.TryGetValue("qtp", out tp))
                {
                    continue;
                }
                int gap = Math.Abs(Int(tp["total"]) - trophies);
                if (gap < bestGap)
                {
                    bestGap = gap;
                    best = new JsonObject();
                    best["account"] = account.code;
                    best["name"] = Str(tp["name"]);
                    best["country"] = Int(tp["country"]);
                    best["head"] = Int(tp["head"]);
                    best["trophies"] = Int(tp["total"]);
                    MatchRequest last;
                    best["equips"] = lastMatchRequest.TryGetValue(account.code, out last)
                        ? last.row["equips"].DeepClone() : ToArray(equips);
                }
            }
            return best;
        }

        /// <summary>
        /// Adds the player's new weekly winnings to this week's league group (assigned on the first
        /// upload of the week) and answers the group's table, highest first.
        /// </summary>
        ServerRetCode UploadWeekWinnings(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            int week = CurrentWeek();
            int leagueno;
            if (!leagueOfPlayer.TryGetValue(week + "|" + account.code, out leagueno))
            {
                leagueno = 1;
                while (League(week, leagueno).Count >= leagueGroupSize)
                {
                    leagueno++;
                }
                leagueOfPlayer[week + "|" + account.code] = leagueno;
            }

            List<JsonObject> members = League(week, leagueno);
            JsonObject member = members.FirstOrDefault(m => Str(m["account"]) == account.code);
            if (member == null)
            {
                member = new JsonObject();
                member["account"] = account.code;
                member["winning"] = 0;
                members.Add(member);
            }
            JsonObject tp;
            account.records.TryGetValue("qtp", out tp);
            member["name"] = Str(data["name"]);
            member["country"] = Int(data["country"]);
            member["head"] = tp == null ? 0 : Int(tp["head"]);
            member["winning"] = Int(member["winning"]) + Int(data["winning"]);

            reply["week"] = week;
            reply["leagueno"] = leagueno;
            ReplyLeagueTable(account, members, reply);
            return ServerRetCode.success;
        }

        /// <summary>
        /// Answers the final table of a past week's group (the week and group the game names).
        /// </summary>
        ServerRetCode FinishWeekLeague(JsonObject data, JsonObject reply)
        {
            Account account = Find(data);
            if (account == null)
            {
                return ServerRetCode.notexits;
            }
            int week = Int(data["week"]);
            int leagueno = Int(data["leagueno"]);
            reply["week"] = week;
            reply["leagueno"] = leagueno;
            ReplyLeagueTable(account, League(week, leagueno), reply);
            return ServerRetCode.success;
        }

        void ReplyLeagueTable(Account account, List<JsonObject> members, JsonObject reply)
        {
            List<JsonObject> ordered = members.OrderByDescending(m => Int(m["winning"])).ToList();
            JsonArray rows = new JsonArray();
            int rank = 0;
            for (int i = 0; i < ordered.Count; i++)
            {
                if (Str(ordered[i]["account"]) == account.code)
                {
                    rank = i + 1;
                }
                rows.Add(ordered[i].DeepClone());
            }
            reply["rank"] = rank;
            reply["members"] = rows;
        }

        List<JsonObject> League(int week, int leagueno)
        {
            List<JsonObject> members;
            string key = week + "|" + leagueno;
            if (!leagues.TryGetValue(key, out members))
            {
                members = new List<JsonObject>();
                leagues[key] = members;
            }
            return members;
        }

        /// <summary>
        /// Ranks every account that uploaded its trophies (utp) by their total; answers the places
        /// from min to max and the asker's own place (0 when it has none).
        /// </summary>
        ServerRetCode QueryTrophiesRanks(JsonObject data, JsonObject reply)
        {
            Account asker = Find(data);
            if (asker == null)
            {
                return ServerRetCode.notexits;
            }
            int min = Math.Max(0, Int(data["min"]));
            int max = data["max"] == null ? int.MaxValue : Int(data["max"]);

            List<KeyValuePair<Account, JsonObject>> ordered = accounts.Values
                .Where(a => a.records.ContainsKey("qtp"))
                .Select(a => new KeyValuePair<Account, JsonObject>(a, a.records["qtp"]))
                .OrderByDescending(p => Int(p.Value["total"]))
                .ToList();

            int rank = 0;
            JsonArray ranks = new JsonArray();
            for (int i = 0; i < ordered.Count; i++)
            {
                if (ordered[i].Key == asker)
                {
                    rank = i + 1;
                }
                if (i >= min && i < max)
                {
                    JsonObject row = new JsonObject();
                    row["account"] = ordered[i].Key.code;
                    row["name"] = Str(ordered[i].Value["name"]);
                    row["country"] = Int(ordered[i].Value["country"]);
                    row["head"] = Int(ordered[i].Value["head"]);
                    row["total"] = Int(ordered[i].Value["total"]);
                    ranks.Add(row);
                }
            }
            reply["rank"] = rank;
            reply["ranks"] = ranks;
            return ServerRetCode.success;
        }

        // Weeks counted from Monday 5 January 1970, so each week starts on a Monday.
        int CurrentWeek()
        {
            return (int)((Now().Date - new DateTime(1970, 1, 5)).TotalDays / 7) + 1;
        }
        #endregion

        #region values
        // The game's SimpleJSON writes every value as a string; its Convert.ToDateTime reads this.
        static string TimeText(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static string Str(JsonNode node)
        {
            if (node == null)
            {
                return string.Empty;
            }
            JsonValue value = node as JsonValue;
            if (value != null && value.GetValueKind() == JsonValueKind.String)
            {
                return value.GetValue<string>();
            }
            return node.ToJsonString();
        }

        static double Num(JsonNode node)
        {
            double d;
            if (double.TryParse(Str(node), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return d;
            }
            return 0;
        }

        static int Int(JsonNode node)
        {
            return (int)Num(node);
        }

        // A list of ints, given as a JSON array or as the JSON text of one.
        static List<int> IntList(JsonNode node)
        {
            List<int> list = new List<int>();
            JsonArray array = node as JsonArray;
            if (array == null && node != null)
            {
                try
                {
                    array = JsonNode.Parse(Str(node)) as JsonArray;
                }
                catch (JsonException)
                {
                }
            }
            if (array != null)
            {
                foreach (JsonNode item in array)
                {
                    list.Add(Int(item));
                }
            }
            return list;
        }

        static List<int> SetAt(List<int> list, int index, int value)
        {
            while (list.Count <= index)
            {
                list.Add(0);
            }
            list[index] = value;
            return list;
        }

        static JsonArray ToArray(List<int> list)
        {
            JsonArray array = new JsonArray();
            foreach (int i in list)
            {
                array.Add(i);
            }
            return array;
        }
        #endregion
    }
}

/*
 * Splits script text from an IReader into tokens for the yyParser that is generated elsewhere, and
 * tracks a line counter along the way. GetNextToken skips whitespace, comments and @set/@if/@endif
 * directives, then hands each construct to a Read… helper that consumes it and returns a
 * TjsTokenState. The helpers read ahead with GetNext and Peek, and call UnGet to put back any
 * characters that turn out not to belong to the token. The parser drives the lexer through the
 * yyInput methods: advance stores the latest token, and token and value read that stored token.
 * SetStartOfRegExp arms a one-shot flag, so that the next token is first tried as a regular
 * expression literal.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace KKDE.Editor.TJS {
	public class TjsLexer : yyParser.yyInput {
		IReader reader;
		/// <summary>
		/// Starts at zero and rises by one for each '\n' consumed while skipping whitespace,
		/// comments, the gaps between adjacent string literals and octet blocks; each token is
		/// stamped with its value at the moment the token is built.
		/// </summary>
		int line;
		/// <summary>
		/// Holds the last token delivered through advance, not through direct GetNextToken calls;
		/// GetNextToken checks it to see whether a keyword follows a period, and it is null before
		/// the first advance and after input ends.
		/// </summary>
		TjsTokenState tokenState;
		/// <summary>
		/// One-shot flag: SetStartOfRegExp raises it and the next GetNextToken clears it after
		/// reading one character.
		/// </summary>
		bool RegularExpression;
		string fileName = "";

		public TjsLexer(string fileName,IReader reader) {
			this.reader = reader;
			this.fileName = fileName;
		}

		/// <summary>
		/// On the next GetNextToken call, the character it reads first is treated as the first
		/// character of a regex body, and IsRegex scans the rest from there.
		/// </summary>
		public void SetStartOfRegExp() {
			this.RegularExpression = true;
		}

		/// <summary>
		/// Returns the next token, or null once the reader is at end of stream; the order of the
		/// checks below decides which rule claims a character.
		/// </summary>
		public TjsTokenState GetNextToken() {
			char ch = '\0';
			while(!reader.Eos()) {
				ch = reader.GetNext();
				
				if(RegularExpression) {
					// Cleared before the attempt, so a failed scan is not retried; on failure
					// IsRegex has put back everything it read, and ch is lexed normally below.
					RegularExpression = false;
					
					if(IsRegex()) {
						// Only the kind is recorded; the pattern text is not kept.
						return new TjsTokenState((int)Token.RegExp,"RegExp",line);
					}
				}

				if(Char.IsWhiteSpace(ch)) {
					if(ch == '\n') {
						++line;
					}
					continue;
				}
                else if(ch == '@' && PreProcessor()) {
                    // A directive has been consumed; when PreProcessor returns false the reader is
                    // back just after '@', and the string check below gets its turn.
                    continue;
                }

                if(Char.IsDigit(ch)) {
					return ReadDigit(ch);
				}

				if(ch == '/') {
					// A '/' followed by '/' or '*' starts a comment; a lone '/' reaches
					// ReadOperator and becomes SLASH or SLASH_EQUAL.
					if(reader.Peek() == '/' || reader.Peek() == '*') {
						ReadComment();
						continue;
					}
				}
              
				if(ch == '"' || ch == '\'') {
					return ReadString(ch);
				} else if(ch == '@') {
                    ch = reader.GetNext();
                    if(ch == '"' || ch == '\'') {
                        return ReadString(ch);
                    } else {
                        reader.UnGet();
                    }
                }
				// Checked before ReadOperator, so that '<%' opens an octet block instead of
				// yielding a less-than token.
				if(ch == '<' && reader.Peek() == '%') {
					return ReadOctet();
				}
				
				TjsTokenState op = this.ReadOperator(ch);
				
				if(op == null) {
                    System.Globalization.UnicodeCategory uc = Char.GetUnicodeCategory(ch);
                    // Identifiers start with a letter, an OtherLetter character or '_'; ReadIdent
                    // gathers the rest.
                    if(System.Globalization.UnicodeCategory.OtherLetter == uc || Char.IsLetter(ch) || ch == '_') {
                        string s = ReadIdent(ch);
                        if(TjsKeywords.IsKeyword(s)) { 
                            // A keyword right after a period is returned as an identifier, so
                            // "obj.if" gives PERIOD then IDENTIFIER "if".
                            if(tokenState == null || tokenState.Token != (int)Token.PERIOD) {
							    return new TjsTokenState(TjsKeywords.GetToken(s),s,line);
                            }
                        }

                        return new TjsTokenState((int)Token.IDENTIFIER,s,line);
					}
					// Any other character matches no rule and is dropped without a token.
					continue;
				} else {
					return op;
				}
			}

			return null;
		}

		bool PreProcessor() {
            if(!reader.Eos()) {
                char ch = reader.GetNext();
                string s = ReadIdent(ch);
                if("set" == s) {
                    // "set" and "if" carry a parenthesised expression, which ExpOut skips; "endif"
                    // carries none.
                    ExpOut();
                    return true;
                } else if("if" == s) {
                    ExpOut();
                    return true;
                } else if("endif" == s) {
                    return true;
                } else {
                    for(int i = 0; i < s.Length; ++i) {
                        reader.UnGet();
                    }
                }
            }

            return false;
		}

        /// <summary>
        /// Skips a balanced parenthesised group. For "(a &amp;&amp; (b))" the depth goes 1, 2, 1, 0
        /// and reading stops after the last ')'. Leading whitespace is skipped without ending the
        /// loop; if the first non-space character is not '(', only that one character is consumed.
        /// </summary>
        void ExpOut() {
            int parenthesis = 0;
            while(!reader.Eos()) {
                char ch = reader.GetNext();
                if(ch == '(') {
                    ++parenthesis;
                } else if(ch == ')') {
                    --parenthesis;
                } else if(Char.IsWhiteSpace(ch)) {
                    continue;
                }

                if(parenthesis == 0) {
                    break;
                }
            }
        }

        /// <summary>
        /// The first character is taken without a check; further letters, digits, OtherLetter
        /// characters and '_' are appended, and the terminating character is put back when the
        /// reader is not at end.
        /// </summary>
        string ReadIdent(char ch) {
            StringBuilder sb = new StringBuilder(ch.ToString());

            while(!reader.Eos()) {
                ch = reader.GetNext();
                System.Globalization.UnicodeCategory uc = Char.GetUnicodeCategory(ch);
                if(!(System.Globalization.UnicodeCategory.OtherLetter == uc || Char.IsLetterOrDigit(ch) || ch == '_')) {
                    break;
                }
                sb.Append(ch.ToString());
            }

            if(!reader.Eos()) {
                reader.UnGet();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Consumes the rest of a numeric literal whose first digit is ch; no numeric value is
        /// computed.
        /// </summary>
        TjsTokenState ReadDigit(char ch) {
            // A "0x" or "0b" prefix switches the digit set. Because 'E' is a hex digit, "0x1E5" is
            // consumed entirely by the hex loop.
            if(ch == '0' && Char.ToUpper(reader.Peek()) == 'X') {
                reader.GetNext();
                while("0123456789ABCDEF".IndexOf(Char.ToUpper(reader.Peek())) != -1) {
                    reader.GetNext();
                }
            } else if(ch == '0' && Char.ToUpper(reader.Peek()) == 'B') {
                reader.GetNext();
                while("01".IndexOf(Char.ToUpper(reader.Peek())) != -1) {
                    reader.GetNext();
                }
            } else {
                while(Char.IsDigit(reader.Peek())) {
                    reader.GetNext();
                }
            }

            // A '.' with no digit after it is put back, so "1.foo" gives a number, then PERIOD,
            // then an identifier.
            if(reader.Peek() == '.') {
                reader.GetNext();
                if(Char.IsDigit(reader.Peek())) {
                    while(Char.IsDigit(reader.Peek())) {
                        reader.GetNext();
                    }
                } else {
                    reader.UnGet();
                }
            }

            // Optional 'e' exponent with an optional sign; for "12.5e-3" every character is
            // consumed.
            if(Char.ToUpper(reader.Peek()) == 'E') {
                reader.GetNext();
                if(reader.Peek() == '-' || reader.Peek() == '+') {
                    reader.GetNext();
                }
                while(Char.IsDigit(reader.Peek())) {
                    reader.GetNext();
                }
            }
            // A 'p' exponent is consumed the same way after the 'e' check, as in "0x1.8p3", and is
            // not limited to hex literals.
            if(Char.ToUpper(reader.Peek()) == 'P') {
                reader.GetNext();
                if(reader.Peek() == '-' || reader.Peek() == '+') {
                    reader.GetNext();
                }
                while(Char.IsDigit(reader.Peek())) {
                    reader.GetNext();
                }
            }

            // Every numeric form gets INTEGER_LITERAL with the fixed value "Integer".
            return new TjsTokenState((int)Token.INTEGER_LITERAL,"Integer",line);
		}

        /// <summary>
        /// sep is the opening quote, already consumed. Literals with the same quote that are
        /// separated only by whitespace merge into one token, so 'ab' 'cd' on two lines yields a
        /// single token.
        /// </summary>
        TjsTokenState ReadString(char sep) {
			char ch = '\0';
			bool closed = false;

			while(!reader.Eos() && !closed) {
				ch = reader.GetNext();
				if(ch == sep) {
					// After a quote, whitespace is skipped and newlines in it are counted, to see
					// whether another literal follows.
					while(!reader.Eos()) {
						ch = reader.GetNext();
						if(Char.IsWhiteSpace(ch)) {
							if(ch == '\n') {
								++line;
							}
							continue;
						} else {
							if(ch == sep) {
								// Another opening quote follows, so closed stays false and the
								// body loop continues with the next literal.
								closed = false;
								break;
							} else {
								// The first non-space character after the closing quote belongs to
								// the next token and is put back.
								reader.UnGet();
								closed = true;
								break;
							}
						}
					}
				} else if(ch == '\\') {
					// After a backslash, an escaped quote or backslash is consumed here so that it
					// cannot end the string or start another escape; any other character is put
					// back and read as ordinary body text.
					while(!reader.Eos()) {
						ch = reader.GetNext();
						if(ch == sep || ch == '\\') {
							break;
						} else {
							reader.UnGet();
							break;
						}
					}
				}
			}

			// Strings use the INTEGER_LITERAL kind with the value "String"; the line is taken
			// after any whitespace consumed behind the closing quote.
			return new TjsTokenState((int)Token.INTEGER_LITERAL,"String",line);
        }

        /// <summary>
        /// Scans from just after the character GetNextToken already read, up to the next '/' on the
        /// same line. len counts every character consumed, so a newline lets the scan put all of
        /// them back. For "a+b\n" it reads four characters, puts four back and returns false.
        /// </summary>
        bool IsRegex() {
            char ch;
            int len = 0;
            // *正規表現取得
            while(!reader.Eos()) {
                ch = reader.GetNext();
                ++len;
                if(ch == '/') {
                    break;
                } else if(ch == '\\') {
                    while(!reader.Eos()) {
                        ch = reader.GetNext();
                        ++len;
                        if(ch == '/') {
                            break;
                        } else {
                            reader.UnGet();
                            --len;
                            break;
                        }
                    }
                } else if(ch == '\n') {
                    // len includes the newline itself, so the reader returns to exactly where
                    // IsRegex started.
                    for(int i = 0; i < len; ++i) {
                        reader.UnGet();
                    }
                    return false;
                }
            }

            // 0 ~ 3 文字取得
            ch = reader.GetNext();
            // Consumes any run of g, i and l after the closing slash; the first other character is
            // put back.
            while(!reader.Eos()) {
                if(ch != 'g' && ch != 'i' && ch != 'l') {
                    reader.UnGet();
                    break;
                }
                ch = reader.GetNext();
            }

            // Getting here means the scan met no newline.
            return true;
        }

        /// <summary>
        /// Called with '&lt;' consumed and '%' still unread; that '%' is the first character read
        /// here. Everything up to "%&gt;" is skipped, newlines are counted, and the bytes are not
        /// kept.
        /// </summary>
        TjsTokenState ReadOctet() {
            while(!reader.Eos()) {
                char ch = reader.GetNext();
                if(ch == '%') {
                    // A '%' that is not followed by '>' is ordinary content.
                    if(reader.Peek() == '>') {
                        reader.GetNext();
                        break;
                    } else {
                        continue;
                    }
                } else if(ch == '\n') {
                    ++line;
                }
            }

            return new TjsTokenState((int)Token.INTEGER_LITERAL,"Octet",line);
        }

        /// <summary>
        /// Reads one escape after a backslash, returns the raw characters consumed and yields the
        /// decoded character through ch; simple letters map to their control codes and unknown ones
        /// give '\0'.
        /// </summary>
        string ReadEscapeSequence(out char ch) {
            string HEXA_CHAR = "0123456789ABCDEF";
            StringBuilder sb = new StringBuilder();
            // 後ろ読み
            reader.Eos();
            char c = reader.GetNext();
            sb.Append(c);
            switch(c) {
                case '\'':
	                ch = '\'';
                    break;
                case '"' :
	                ch = '"';
                    break;
                case '\\' :
                    ch = '\\';
                    break;
                case '0' :
                    ch = '\0';
                    break;
                case 'a' :
                    ch = (char)7;
                    break;
                case 'b' :
                    ch = (char)8;
                    break;
                case 'f' :
	                ch = (char)12;
                    break;
                case 'n' :
	                ch = (char)10;
                    break;
                case 'r' :
	                ch = (char)13;
                    break;
                case 't' :
	                ch = (char)9;
                    break;
                case 'v' :
                    ch = (char)11;
                    break;
                case 'x' :
                case 'u' :
                    c = reader.GetNext();
                    int num = HEXA_CHAR.IndexOf(Char.ToUpper(c));
                    sb.Append(c);
	                for(int i = 0; i < 3; ++i) {
                        c = reader.GetNext();
                        int tmp;
                        if((tmp = HEXA_CHAR.IndexOf(Char.ToUpper(c))) >= 0) {
                            sb.Append(c);
                            num = (tmp * ((i + 1) * 16)) + num;
                        } else {
                            reader.UnGet();
                            break;
                        }
                    }
                    ch = (char)num;
                    break;

                default:
                    ch = '\0';
                    break;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Called only when Peek showed '/' or '*'; that second character is consumed here and
        /// picks the comment form.
        /// </summary>
        void ReadComment() {
            char ch = reader.GetNext();
            switch(ch) {
                case '*' :
                    ReadMultiLineComment();
                    return;
                case '/' :
                    ReadSingleLineComment();
                    return;
            }
        }

        /// <summary>
        /// Consumes through the next newline and counts it; at end of stream it returns without
        /// one.
        /// </summary>
        void ReadSingleLineComment() {
            if(!reader.Eos()) {
                char ch = reader.GetNext();
                while(!reader.Eos()){
                    if(ch == '\n') {
                        ++line;
                        return;
                    } else {
                        ch = reader.GetNext();
                    }
                }
            }
        }

        void ReadMultiLineComment() {
            while(!reader.Eos()) {
                char c = reader.GetNext();
                switch(c) {
                    case '\n':
                        ++line;
                        break;
                    case '*' :
                        char t = reader.Peek();
                        switch(t) {
                            case '/' :
                                reader.GetNext();
                                return; 
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the longest operator starting at ch, which is already consumed. Each read-ahead
        /// character that does not extend the operator is put back, so "&gt;&gt;&gt;=" gives
        /// RBSHIFT_EQUAL while "&gt;&gt;x" gives RSHIFT with 'x' left unread. Returns null for
        /// characters that start no operator.
        /// </summary>
        TjsTokenState ReadOperator(char ch) {
            switch(ch) {
                case '+' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
                            case '+' :
		                        return new TjsTokenState((int)Token.INC,"++",line);
                            case '=' :
		                        return new TjsTokenState((int)Token.PLUS_EQUAL,"+=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.PLUS,"+",line);
                case '-' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
                            case '-' :
		                        return new TjsTokenState((int)Token.DEC,"--",line);
	                        case '=' :
		                        return new TjsTokenState((int)Token.MINUS_EQUAL,"-=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.MINUS,"-",line);
                case '*' :
	                if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
                            return new TjsTokenState((int)Token.STAR_EQUAL,"*=",line);
                        }
                        reader.UnGet();
                    }
                    return new TjsTokenState((int)Token.STAR,"*",line);
                case '/' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
                            return new TjsTokenState((int)Token.SLASH_EQUAL,"/=",line);
                        }
                        reader.UnGet();
                    }
                    return new TjsTokenState((int)Token.SLASH,"/",line);
                case '%' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
                            return new TjsTokenState((int)Token.PERSENT_EQUAL,"%=",line);
                        }
                        reader.UnGet();
                    }
                    return new TjsTokenState((int)Token.PERSENT,"%",line);
		        case '&' :
		            if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
		                    case '&' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    if(cc == '=') {
                                        return new TjsTokenState((int)Token.SPAND_EQUAL,"&&=",line);
                                    }
                                    reader.UnGet();
                                }
			                    return new TjsTokenState((int)Token.SPAND,"&&",line);
                            case '=' :
		                        return new TjsTokenState((int)Token.AND_EQUAL,"&=",line);
		                }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.AND,"&",line);
		        case '|' :
		            if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
		                    case '|' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    if(cc == '=') {
                                        return new TjsTokenState((int)Token.SPOR_EQUAL,"||=",line);
                                    }
                                    reader.UnGet();
                                }
			                    return new TjsTokenState((int)Token.SPOR,"||",line);
                            case '=' :
		                        return new TjsTokenState((int)Token.OR_EQUAL,"|=",line);
		                }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.OR,"|",line);
		        case '^' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
		                    return new TjsTokenState((int)Token.XOR_EQUAL,"^=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.XOR,"^",line);
		        case '!' :
		            if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
                            if(!reader.Eos()) {
                                char cc = reader.GetNext();
                                if(cc == '=') {
				                    return new TjsTokenState((int)Token.NEQQ,"!==",line);
                                }
                                reader.UnGet();
                            }
			                return new TjsTokenState((int)Token.NEQ,"!=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.EXCL,"!",line);
		        case '~' :
		            return new TjsTokenState((int)Token.TILDA,"~",line);
		        case '=' :
		            if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
                            case '=' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    if(cc == '=') {
				                        return new TjsTokenState((int)Token.EQQ,"===",line);
                                    }
                                    reader.UnGet();
                                }
				                return new TjsTokenState((int)Token.EQ,"==",line);
                            case '>' :
	                        	return new TjsTokenState((int)Token.ARROW,"=>",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.EQUAL,"=",line);
		        case '<' :
		            if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
			                case '<' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    if(cc == '=') {
			                        	return new TjsTokenState((int)Token.LSHIFT_EQUAL,"<<=",line);
                                    }
                                    reader.UnGet();
                                }
		                        return new TjsTokenState((int)Token.LSHIFT,"<<",line);
                            case '=' :
		                        return new TjsTokenState((int)Token.LE,"<=",line);
                            // "<-" without '>' puts both characters back, so "a<-1" lexes '<' as
                            // LT and '-' on the next call.
                            case '-' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    if(cc == '>') {
                                        return new TjsTokenState((int)Token.SWAP,"<->",line);
                                    }
                                    reader.UnGet();
                                }
				                break;
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.LT,"<",line);
		        case '>' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        switch(c) {
                            case '>' :
                                if(!reader.Eos()) {
                                    char cc = reader.GetNext();
                                    switch(cc) {
                                        case '>' :
                                            if(!reader.Eos()) {
                                                char ccc = reader.GetNext();
                                                if(ccc == '=') {
			                                        return new TjsTokenState((int)Token.RBSHIFT_EQUAL,">>>=",line);
                                                }
                                                reader.UnGet();
                                            }
			                                return new TjsTokenState((int)Token.RBSHIFT,">>>",line);
                                        case '=' :
                                            return new TjsTokenState((int)Token.RSHIFT_EQUAL,">>=",line);
                                    }
                                    reader.UnGet();
                                }
		                        return new TjsTokenState((int)Token.RSHIFT,">>",line);
                            case '=' :
		                        return new TjsTokenState((int)Token.GE,">=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.GT,">",line);
		        case '\\' :
                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        if(c == '=') {
                            return new TjsTokenState((int)Token.BSLASH_EQUAL,"\\=",line);
                        }
                        reader.UnGet();
                    }
		            return new TjsTokenState((int)Token.BSLASH,"\\",line);
		        case '?' :
		            return new TjsTokenState((int)Token.QUESTION,"?",line);
		        case ';' :
		            return new TjsTokenState((int)Token.SEMICOLON,";",line);
		        case ':' :
		            return new TjsTokenState((int)Token.COLON,":",line);
		        case ',' :
		            return new TjsTokenState((int)Token.ARROW,",",line);
                case '.' :
                    // ".5" puts the '.' back and calls ReadDigit with a pretend '0'; that call
                    // sees '.' then '5' and lexes the pair like "0.5".
                    if(Char.IsDigit(reader.Peek())) {
                        reader.UnGet();
                        return ReadDigit('0');
                    }

                    if(!reader.Eos()) {
                        char c = reader.GetNext();
                        // "..." gives ELLIPSIS; ".." puts both read-ahead characters back and
                        // returns PERIOD, so the next call returns PERIOD again.
                        if(c == '.') {
                            if(!reader.Eos()) {
                                char cc = reader.GetNext();
                                if(cc == '.') {
			                        return new TjsTokenState((int)Token.ELLIPSIS,"...",line);
                                }
                                reader.UnGet();
                            }
                            reader.UnGet();
                        } else {
                            reader.UnGet();
                        }
                    }
                    return new TjsTokenState((int)Token.PERIOD,".",line);
		        case ')' :
		            return new TjsTokenState((int)Token.RPAREN,")",line);
		        case '(' :
		            return new TjsTokenState((int)Token.LPAREN,"(",line);
		        case ']' :
		            return new TjsTokenState((int)Token.RBRACKET,"]",line);
		        case '[' :
		            return new TjsTokenState((int)Token.LBRACKET,"[",line);
		        case '}' :
		            return new TjsTokenState((int)Token.RBRACE,"}",line);
		        case '{' :
		            return new TjsTokenState((int)Token.LBRACE,"{",line);
		        case '#' :
		        	return new TjsTokenState((int)Token.SHARP,"#",line);
		        case '$' :
		        	return new TjsTokenState((int)Token.DOLLAR,"$",line);
            }
			// Callers read null as "not an operator".
			return null;
        }

		#region yyInput メンバ

		/// <summary>
		/// Stores the token for token and value, and tracks the last token for the
		/// keyword-after-period rule; returns false once input ends.
		/// </summary>
		public bool advance() {
			if((this.tokenState = GetNextToken()) == null) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Valid only after advance has returned true, because tokenState is read without a null
		/// check.
		/// </summary>
		public int token() {
			return tokenState.Token;
		}

		public object value() {
			if(tokenState == null) {
				return null;
			}

			return tokenState.Value;
		}

		/// <summary>
		/// Returns the counter as it stands at the reader's position, which can lie past the line
		/// stored in the current token.
		/// </summary>
		public int getline() {
			return line;
		}

		public string getfilename() {
			return fileName;
		}
		#endregion
	}
}
